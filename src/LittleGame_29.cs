/*
 * Wins as soon as a parameterless erase message arrives, such as the one EraseItem sends after its
 * scratch layer fades out; each message triggers a new judgement.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 刮开种子就能观看内容
/// </summary>
public class LittleGame_29 : MonoBehaviour
{
    void Start()
    {
        MessageManager.Instance.AddListener(LittleGame.SendErase, Erase);
    }


    private void Erase() {
        JudgePanel.Instance.ShowJudge(true, delegate {
            SettlementPanel.Instance.OpenPanel();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy() {
        MessageManager.Instance.RemoveListener(LittleGame.SendErase, Erase);
    }
}
