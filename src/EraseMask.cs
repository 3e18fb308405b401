/*
 * Drag-to-reveal: each OnDrag call counts one step. On the 30th, the mask is switched off, its
 * graphic is shown, and targetImg fades to full opacity over half a second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EraseMask : MonoBehaviour, IDragHandler
{

    public Mask currentMask;
    public Image targetImg;
    public int count;
    private bool isShow;

    public void OnDrag(PointerEventData eventData)
    {
        count++;
        // isShow makes the reveal run only once, while count keeps rising on later drags.
        if (count >= 30 && !isShow)
        {
            isShow = true;
            currentMask.enabled = false;
            currentMask.showMaskGraphic = true;
            targetImg.DOFade(1f, 0.5f);
        }
    }
}
