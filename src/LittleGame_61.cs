/*
 * Waits for the SendThreeTimesClick message, then shows showTarget and the win judge, whose
 * callback opens the settlement panel. The listener is removed in OnDestroy.
 */
using UnityEngine;

public class LittleGame_61 : MonoBehaviour
{
    public GameObject showTarget;

    void Start()
    {
        MessageManager.Instance.AddListener(LittleGame.SendThreeTimesClick, ClickThreeTimes);

    }


    void ClickThreeTimes()
    {
        showTarget.SetActive(true);
        JudgePanel.Instance.ShowJudge(true, () =>
        {
            SettlementPanel.Instance.OpenPanel();
        });

    }


    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener(LittleGame.SendThreeTimesClick, ClickThreeTimes);
    }
}
