/*
 * Counts destroy messages, which each merge of two NumShow tiles broadcasts, and wins on exactly
 * the fourth one; isFinish turns every later message into a no-op.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_32 : MonoBehaviour
{
    private int count;
    private bool isFinish;
    void Start()
    {
        MessageManager.Instance.AddListener(LittleGame.SendDestroyItem, GetDestroyItem);
    }

    private void GetDestroyItem() {
        if (!isFinish) {
            count++;
            if (count ==4) {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, delegate {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }
    void OnDestroy() {
        MessageManager.Instance.RemoveListener(LittleGame.SendDestroyItem, GetDestroyItem);
    }
}
