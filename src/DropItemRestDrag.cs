/*
 * Drop zone: any object whose 2D collider enters this trigger is hidden and then broadcast on the
 * DropUI message. The pointer and drop handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropItemRestDrag : MonoBehaviour, IDropHandler, IPointerEnterHandler
{


    public void OnDrop(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        collision.transform.gameObject.SetActive(false);
        MessageManager.Instance.Dispatch<GameObject>(LittleGame.DropUI, collision.transform.gameObject);
    }
}
