/*
 * On click, the target scales up to 1.2 over 0.3 s and then back to 1 over 0.2 s. If no target is
 * assigned, Start uses this object's own transform.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickButtonEffect : MonoBehaviour, IPointerClickHandler
{
    public Transform target;
    public void OnPointerClick(PointerEventData eventData)
    {
        target.DOScale(1.2f, 0.3f).OnComplete(() => {
            target.DOScale(1, 0.2f); });
    }

    void Start()
    {
        if (target == null)
        {
            target = transform;
        }
    }


}
