/*
 * Merges overlapping fire pieces. The 2D triggers record which other FireAddScale this piece
 * currently overlaps. On pointer release, the piece with the lower count adds its count to the
 * other piece and is destroyed. The scale grows in steps from 0.5 to 1 as the count goes from 2 to
 * 8. A release with no drag dispatches the count and the press position in world space under
 * SendClickItemName.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class FireAddScale : MonoBehaviour, IPointerUpHandler, IDragHandler
{
    [SerializeField]
    private FireAddScale scaleHit;

    public int count;

    bool isDrag;

    /// <summary>
    /// Adds to the running count and tweens to the scale for the new total over 0.3 s. For example,
    /// count 3 plus 2 gives 5, which tweens to 0.8. Totals below 2 or above 8 leave the scale as it
    /// is.
    /// </summary>
    public void AddScale(int _count)
    {
        this.count += _count;
        if (this.count == 2)
        {
            this.transform.DOScale(0.5f, 0.3f);
        }
        else if (this.count == 3)
        {
            this.transform.DOScale(0.6f, 0.3f);
        }
        else if (this.count == 4)
        {
            this.transform.DOScale(0.7f, 0.3f);
        }
        else if (this.count == 5)
        {
            this.transform.DOScale(0.8f, 0.3f);
        }
        else if (this.count == 6)
        {
            this.transform.DOScale(0.9f, 0.3f);
        }
        else if (this.count == 7)
        {
            this.transform.DOScale(0.95f, 0.3f);
        }
        else if (this.count == 8)
        {
            this.transform.DOScale(1f, 0.3f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.scaleHit != null)
        {
            // On a tie the released piece survives. With counts 3 and 3, the other piece is
            // destroyed and this one grows to 6.
            if (this.scaleHit.count > this.count)
            {
                this.scaleHit.AddScale(this.count);
                Destroy(this.gameObject);
            }
            else
            {
                this.AddScale(this.scaleHit.count);
                Destroy(this.scaleHit.gameObject);
            }

        }

        // OnDrag sets isDrag, and it is cleared at the end so the next press starts out as a
        // click.
        if (!isDrag)
        {
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(eventData.pressPosition);
            worldPos.z = 0;
            MessageManager.Instance.Dispatch<int, Vector3>(LittleGame.SendClickItemName, this.count, worldPos);
        }

        isDrag = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Each new trigger entry overwrites the partner. It becomes null if the entered collider
        // has no FireAddScale.
        this.scaleHit = collision.transform.GetComponent<FireAddScale>();
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // The partner is cleared only when the collider leaving is the recorded one, so leaving
        // some other collider keeps the current partner.
        if (collision.transform.GetComponent<FireAddScale>() == this.scaleHit)
        {
            this.scaleHit = null;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
    }
}
