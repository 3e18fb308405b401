/*
 * Click puzzle: a click on the item named "target" shows success at its position and then opens
 * settlement, while any other click shows failure there. The click sound plays ahead of the
 * isFinish check, so clicks after success still make a sound.
 */
using UnityEngine;

public class LittleGame_56 : MonoBehaviour
{

    private bool isFinish;
    private void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
    }

    private void GetItemName(string arg1, Vector3 arg2)
    {
        AudioManager.Instance.PlaySound(MusicType.Click);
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

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
    }
}
