/*
 * Click puzzle: a click on the item named "target" shows success at the click position and then
 * opens settlement. Any other name shows failure at its position, and the player can keep trying
 * until success.
 */
using UnityEngine;

public class LittleGame_49 : MonoBehaviour
{

    private bool isFinish;

    private void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetItem);
    }

    private void GetItem(string arg1, Vector3 arg2)
    {
        if (isFinish)
        {
            return;
        }
        if (arg1 == "target")
        {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(arg2, true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
        else
        {
            JudgePanel.Instance.ShowJudge(arg2, false);
        }
    }

    private void Update()
    {

    }


    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetItem);
    }
}
