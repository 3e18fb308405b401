/*
 * Collect game. Each GameObject reported on SendHitItem while GamePlay is true is hidden and
 * counted. The fifth one triggers ShowJudge(true), whose callback opens the settlement panel.
 */
using UnityEngine;

public class LittleGame_82 : MonoBehaviour
{
    private int count = 0;
    void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendHitItem, GetHitItem);
    }

    private void GetHitItem(GameObject t1)
    {
        if(GameGlobalController.GamePlay == true)
        {
            count++;
            t1.SetActive(false);
            // The test is for exactly 5, so the judge shows once even if more hits arrive.
            if (count == 5)
            {
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
       
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendHitItem,GetHitItem);
    }
}
