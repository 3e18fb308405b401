/*
 * Judges hits reported by the moving objects, where the hit message carries the object that
 * touched something. If it is goTarget, the game is won once and the settlement panel opens after
 * the judgement. Any other object gets a wrong judgement, a reset broadcast that rewinds the
 * movers, and a 0.3 s fade-in of both end images. After a win, further hits are ignored.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 触碰到头就会赢
/// </summary>
public class LittleGame_28 : MonoBehaviour {
    private bool isFinish;
    public Image imgEnd01;
    public Image imgEnd02;
    [SerializeField]
    private GameObject goTarget;
    void Start() {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendHitItem, GetHitItem);
    }

    private void GetHitItem(GameObject t1) {
        if (isFinish) {
            return;
        }
        if (t1 == goTarget) {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(true, delegate {
                SettlementPanel.Instance.OpenPanel();
            });

        }else {
            JudgePanel.Instance.ShowJudge(false);
            MessageManager.Instance.Dispatch(LittleGame.SendResetInfo);
          
            imgEnd01.DOFade(1,0.3f);
            imgEnd02.DOFade(1,0.3f);
        }
    }

    // Update is called once per frame
    void Update() {

    }
    IEnumerator CutTime() {
        yield return new WaitForSeconds(0.3f);
    }
    void OnDestroy() {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendHitItem, GetHitItem);
    }
}
