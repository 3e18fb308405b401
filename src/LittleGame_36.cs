/*
 * Runs a press-and-hold sequence driven by three messages. A press message stores whether the
 * input is held. While it is held, any item click swaps targetImg for the rum image, locks the
 * operation panel and tweens the rum image toward targetEnd over 2 s. Releasing before a win
 * pauses that tween, snaps the rum image back to its start and unlocks the panel, and a hit
 * message naming targetEnd wins once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_36 : MonoBehaviour
{
    public Image targetImg;
    public Image targetRumImg;
    public GameObject targetEnd;
    public Tweener tweener;
    private bool isFinish;
    private Vector3 startPos;
    private bool isPress;
    void Start()
    {
        // Captured before any tween moves it, so every release restores the same spot.
        startPos = targetRumImg.transform.localPosition;
        MessageManager.Instance.AddListener<bool>(LittleGame.SendPress, Press);
        MessageManager.Instance.AddListener<string>(LittleGame.SendHitItem, GetHitInfo);
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
    }

    private void GetItemName(string t1, Vector3 t2) {
        if (isPress) {
            // targetImg is not shown again on release, so it stays hidden after the first attempt.
            targetImg.gameObject.SetActive(false);
            targetRumImg.gameObject.SetActive(true);
            GameGlobalController.CanOperationPanel = false;
            tweener=targetRumImg.transform.DOMove(targetEnd.transform.position,2);
        }
    }

    /// <summary>
    /// Reaching targetEnd wins once.
    /// </summary>
    private void GetHitInfo(string t1) {
        if (targetEnd.name==t1 && !isFinish) {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(true, delegate {
                SettlementPanel.Instance.OpenPanel();
            });
        }
    }

    private void Press(bool t1) {
        if (!isFinish) {
            isPress = t1;
            if (!t1) {
                if (tweener!=null) {
                    tweener.Pause();
                }
                targetRumImg.transform.localPosition = startPos;
                GameGlobalController.CanOperationPanel = true;
            }
        }
    }

    void OnDestroy() {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendHitItem, GetHitInfo);
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetItemName);
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendPress, Press);
    }
}
