/*
 * Waits for the device to be tilted: when gravity x exceeds 0.8 in magnitude or gravity y reaches
 * 0.7, the water object appears. The game is then won after 1 s with the operation panel locked.
 * Every item click meanwhile is judged wrong at its click position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确定船漏水
/// </summary>
public class LittleGame_27 : MonoBehaviour {
    public GameObject goWater;
    private bool isFinish;
    
    void Start() {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
    }

    private void GetClickItemName(string t1, Vector3 t2) {
        JudgePanel.Instance.ShowJudge(t2, false);
    }

    void Update() {
        if (!isFinish && GameGlobalController.GamePlay) {
            // Either axis alone suffices: an x of -0.85 or a y of 0.7 triggers.
            if (Mathf.Abs(Input.gyro.gravity.x) > 0.8f || Input.gyro.gravity.y >= 0.7f) {
                isFinish = true;
                goWater.SetActive(true);
                StartCoroutine(CutTime());
            }
        }
    }
    IEnumerator CutTime() {
        GameGlobalController.CanOperationPanel = false;
        yield return new WaitForSeconds(1);
        JudgePanel.Instance.ShowJudge(true, delegate {
            SettlementPanel.Instance.OpenPanel();
        });
    }
    private void OnDestroy() {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
    }
}
