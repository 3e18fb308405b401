/*
 * Waits for goHide to be reported on SendHitItem. It then swaps goHide for goShow and calls
 * ShowJudge(true), whose callback opens the settlement panel. Other hit objects are ignored.
 */
using UnityEngine;

public class LittleGame_81 : MonoBehaviour
{
    public GameObject goShow;
    public GameObject goHide;
    private bool isFinish = false;
    void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendHitItem, GetHitItem);
    }

    private void GetHitItem(GameObject t1)
    {
        // This guard keeps a second hit from replaying the swap and the judge.
        if (isFinish == true)
        {
            return;
        }
        if (t1 == goHide)
        {
            isFinish = true;

            goHide.SetActive(false);
            goShow.SetActive(true);

            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });


        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendHitItem,GetHitItem);
    }
}
