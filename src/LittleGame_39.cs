/*
 * Offers two capture buttons, and both play the click sound on every press. The normal one is
 * judged wrong at its own position while the game is unfinished. The effect one finishes the game:
 * the panel is locked and the beautified image replaces the plain one. After 0.3 s the win is
 * judged at that button's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 修图
/// </summary>
public class LittleGame_39 : MonoBehaviour
{
    public Button btn_normalTake;
    public Button btn_EffectTake;
    public Image imgUgly;
    public Image imgBeauti;
    private bool isFinish;
    private void Start() {
        btn_normalTake.onClick.AddListener(delegate {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish) {
                JudgePanel.Instance.ShowJudge(btn_normalTake.transform.position, false);
            }
        });

        btn_EffectTake.onClick.AddListener(delegate {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish) {
                // Set before the coroutine starts, so a second tap cannot start it again.
                isFinish = true;
                StartCoroutine(CutTime());
              }
        });
    }

    IEnumerator CutTime() {
        GameGlobalController.CanOperationPanel = false;
        imgBeauti.gameObject.SetActive(true);
        imgUgly.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        JudgePanel.Instance.ShowJudge(btn_EffectTake.transform.position, true, delegate {
            SettlementPanel.Instance.OpenPanel();
        });
       
    }

    private void OnDestroy() {
        
    }
}
