/*
 * Activates go_ShowTarget on every pointer click on this UI element; nothing here hides it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickShowItem : MonoBehaviour,IPointerClickHandler {
    public GameObject go_ShowTarget;
    public void OnPointerClick(PointerEventData eventData) {
        go_ShowTarget.SetActive(true);
    }
}
