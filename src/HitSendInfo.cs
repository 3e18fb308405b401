/*
 * Wins when target stays inside this trigger for 5 s of play time. Entering starts the timer and a
 * 4 s tint of targetHead toward redColor; leaving resets the timer, kills the tint and restores
 * white. On the win the wake object appears, the head, sleep and Z objects are hidden, and the
 * judgement opens the settlement panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HitSendInfo : MonoBehaviour
{
    public GameObject target;
    public GameObject targetWake;
    public GameObject targetSleep;
    public GameObject targetZ;
    public Image targetHead;
    private bool isOpenCalc;
    public float time;
    private bool isFinish;

    public Color redColor;
    Tweener tweener;
    // Update is called once per frame
    void Update()
    {
        if (isOpenCalc && !isFinish && GameGlobalController.GamePlay) {
            // time only advances during GamePlay, so pauses do not count toward the 5 s.
            time += Time.deltaTime;
            if (time >= 5) {
                isFinish = true;
                targetWake.SetActive(true);
                targetHead.gameObject.SetActive(false);
                targetSleep.SetActive(false);
                targetZ.SetActive(false);
                JudgePanel.Instance.ShowJudge(true, delegate {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.transform.gameObject == target) {
            isOpenCalc = true;
            tweener=targetHead.DOColor(redColor, 4);
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.transform.gameObject == target) {
            isOpenCalc = false;
            time = 0;
            tweener.Kill();
            targetHead.color = Color.white;
        }
    }
}
