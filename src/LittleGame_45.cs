/*
 * Success trigger for the erase puzzle: when SendErase arrives (EraseText sends it after its
 * fade), the success judge shows and then settlement opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_45 : MonoBehaviour
{

    private void Start()
    {
        MessageManager.Instance.AddListener(LittleGame.SendErase, Erase);
    }

    private void Erase()
    {
        JudgePanel.Instance.ShowJudge(true, () =>
        {
            SettlementPanel.Instance.OpenPanel();
        });
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener(LittleGame.SendErase, Erase);
    }
}
