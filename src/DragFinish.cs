/*
 * Counts drag events during one press and resets the count on release. Once it passes 20, it hides
 * goHide, shows goShow and calls ShowJudge with true and a callback that opens SettlementPanel.
 * This happens only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class DragFinish : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private bool isFinish = false;
    public int count = 0;
    public GameObject goHide;
    public GameObject goShow;

    public void OnDrag(PointerEventData eventData)
    {
        if (isFinish == false)
        {

            count++;
            // Because the test is count > 20, the finish fires on the 21st OnDrag within a single
            // press.
            if (count > 20)
            {
                isFinish = true;
                goHide.SetActive(false);
                goShow.SetActive(true);
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }

           

        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.LogError("点击DragFinish");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        count = 0;
    }
}
