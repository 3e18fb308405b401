/*
 * Click game. Every click plays the click sound, even after a win. Before the win, a click on an
 * object named "Target" shows a success judge at the click point and opens the settlement panel;
 * any other click shows a failed judge there.
 */
using UnityEngine;

public class LittleGame_87 : MonoBehaviour
{
    private bool isFinish = false;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }

    private void GetClickItem(string t1, Vector3 t2)
    {
        AudioManager.Instance.PlaySound(MusicType.Click);
        if (isFinish == false)
        {
            // The comparison is case-sensitive, so an object named "target" does not count.
            if(t1 == "Target")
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
