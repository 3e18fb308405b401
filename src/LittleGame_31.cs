/*
 * Plays the finishing sequence when a three-clicks message arrives: the operation panel is locked
 * and the first image appears. The second image appears 0.3 s later, and 0.3 s after that the
 * winning judgement opens the settlement panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 直接让虾、螯虾进入蒸锅，蒸到变红
/// </summary>
public class LittleGame_31 : MonoBehaviour {
    public Image img_type01;
    public Image img_type02;
    void Start() {
        MessageManager.Instance.AddListener(LittleGame.SendThreeTimesClick, FinishThreeTime);
    }

    private void FinishThreeTime() {
        StartCoroutine(CutTime());
    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// No finish flag exists here, so each message starts its own sequence.
    /// </summary>
    IEnumerator CutTime() {
        GameGlobalController.CanOperationPanel = false;
        img_type01.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        img_type02.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        JudgePanel.Instance.ShowJudge(true, delegate {
            SettlementPanel.Instance.OpenPanel();
        });
       
    }
    void OnDestroy() {
        MessageManager.Instance.RemoveListener(LittleGame.SendThreeTimesClick, FinishThreeTime);
    }
}
