/*
 * Breaks an obstacle image. A click, or a pointer release after any drag, hides the normal image,
 * shows the broken one and fades it to transparent over half a second.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ObstacleOp : MonoBehaviour, IPointerClickHandler,IDragHandler,IPointerUpHandler
{
    public Image obstacleNormalImg;
    public Image obstacleBrokenImg;
    /// <summary>
    /// Set by any drag and not cleared in this class, so every later pointer-up repeats the break.
    /// </summary>
    bool isDrag = false;
    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        obstacleNormalImg.gameObject.SetActive(false);
        obstacleBrokenImg.gameObject.SetActive(true);
        obstacleBrokenImg.DOFade(0, 0.5f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDrag)
        {
            obstacleNormalImg.gameObject.SetActive(false);
            obstacleBrokenImg.gameObject.SetActive(true);
            obstacleBrokenImg.DOFade(0, 0.5f);
        }
    }
}
