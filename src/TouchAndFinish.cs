/*
 * Rubbing game. While goTarget is inside this object's trigger, each drag event counts. At 30
 * drags, the target's graphic fades out over 0.5 s and the target is deactivated. ShowJudge(true)
 * is then called, and its callback opens the settlement panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchAndFinish : MonoBehaviour, IDragHandler
{

    public GameObject goTarget;
    public bool isTouch = false;

    public int count = 0;
    private bool isFinish = false;
    public void OnDrag(PointerEventData eventData)
    {
        if (isTouch == true && isFinish == false && GameGlobalController.GamePlay == true)
        {
            count++;
            if (count >= 30)
            {
                isFinish = true;

                // GetComponent<MaskableGraphic> expects goTarget to carry a UI graphic such as an
                // Image or a Text.
                goTarget.GetComponent<MaskableGraphic>().DOFade(0, 0.5f).OnComplete(() =>
                {

                    goTarget.SetActive(false);


                    JudgePanel.Instance.ShowJudge(true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });

                });
            }
        }
    }



    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.gameObject == goTarget)
        {
            isTouch = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.gameObject == goTarget)
        {
            isTouch = false;
            // Leaving the trigger restarts the count, so all 30 drag events must happen during one
            // overlap.
            count = 0;
        }
    }
}
