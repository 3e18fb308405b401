/*
 * Click game. A click on an object named "target" ends the game with a success judge at the click
 * point and then opens the settlement panel. Any other click shows a failed judge at that point.
 */
using UnityEngine;

public class LittleGame_80 : MonoBehaviour
{
    private bool isFinish = false;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }

    private void GetClickItem(string t1, Vector3 t2)
    {
        // After a win, every click is ignored, including those on "target".
        if (isFinish == false)
        {
            if (t1 == "target")
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(t2, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(t2, false, null);
            }
        }
    }

    void Update()
    {
        
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string,Vector3>(LittleGame.SendClickItemName,GetClickItem);
    }
}
