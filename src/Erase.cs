/*
 * Fades the assigned text out when a drag on this object ends, then announces the erase through
 * MessageManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Erase : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public Text currentText;

    /// <summary>
    /// Unity sends end-drag events only to objects that also handle drag, so this method must
    /// exist.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Alpha goes to 0 over one second; the dispatch waits for the fade to finish.
        currentText.DOFade(0, 1).OnComplete(() =>
        {
            MessageManager.Instance.Dispatch(LittleGame.SendErase);
        });
    }
}
