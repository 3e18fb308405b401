/*
 * A drop target that shows a failing judgment at its own position when goTarget is dropped on it;
 * any other dropped object is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class DropItemJudge : MonoBehaviour, IDropHandler
{
    public GameObject goTarget;
    public void OnDrop(PointerEventData eventData)
    {
        if (eventData.pointerDrag.gameObject == goTarget)
        {
            JudgePanel.Instance.ShowJudge(this.transform.position, false);
        }
    }
}
