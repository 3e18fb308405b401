/*
 * On release, tweens the object back over 0.5 s to the local position saved in Start. If it
 * overlaps an OutHole at that moment, it first calls that hole's SendRandomID, which sinks the
 * hole and raises another one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class PointUpRestTrans :  MonoBehaviour, IPointerUpHandler
{
    OutHole hole;
    public Vector3 startPos;
    // Start is called before the first frame update
    private void Start()
    {
        this.startPos = this.transform.localPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.hole != null)
        {
            this.hole.SendRandomID();
        }

        this.transform.DOLocalMove(this.startPos, 0.5f);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The hole is null when the entered collider has no OutHole.
        this.hole = collision.transform.GetComponent<OutHole>();
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any exit clears the hole, even when the collider leaving is a different one.
        this.hole = null;
    }
}
