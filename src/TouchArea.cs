/*
 * When something is dropped on this element, broadcasts the object under the pointer as a DropUI
 * message.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchArea : MonoBehaviour , IDropHandler
{

    public void OnDrop ( PointerEventData eventData )
    {
        MessageManager.Instance.Dispatch<GameObject>( LittleGame.DropUI , eventData.pointerCurrentRaycast.gameObject );
    }
}
