/*
 * Lets the player drag a tree image onto treePoint while the car is stopped. Pressing broadcasts
 * SendTreeMove true, which halts CarMove. Dragging follows the pointer and turns the tree. Ending
 * a drag snaps the tree onto treePoint or sends it back, then broadcasts SendTreeMove false.
 * SendCarMove messages block or free input and rerun the end-drag check.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TreeTouch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    private Vector2 offsetPos;
    private Vector3 startPos;
    private Vector3 startEulerAngle;
    public Transform root;
    public GameObject treePoint;

    private bool isCarMove;

    private void Start()
    {
        startPos = this.transform.localPosition;
        startEulerAngle = this.transform.localEulerAngles;
        // Whatever root was set to in the Inspector is replaced by the parent here.
        root = this.transform.parent;
        MessageManager.Instance.AddListener<bool>(LittleGame.SendCarMove, CarMoveOP);
    }

    private void CarMoveOP(bool t1)
    {
        isCarMove = t1;
        
        // Null is passed because OnEndDrag never reads its argument. A tree left partway is
        // snapped or sent home as the car starts or resets.
        OnEndDrag(null);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isCarMove)
        {
            return;
        }

        Vector3 objPos = this.transform.position;
        // The grab offset in screen pixels keeps the tree from jumping to put its pivot under the
        // finger.
        offsetPos = eventData.position - (Vector2)(Camera.main.WorldToScreenPoint(objPos));
        MessageManager.Instance.Dispatch(LittleGame.SendTreeMove, true);
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        GetComponent<MaskableGraphic>().raycastTarget = true;
        // A press without a drag gets no end drag, so the car is released here too.
        MessageManager.Instance.Dispatch(LittleGame.SendTreeMove, false);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isCarMove)
        {
            return;
        }
        Vector2 screenPos = eventData.position - offsetPos;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
        worldPos.z = this.transform.position.z;
        this.transform.position = worldPos;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isCarMove)
        {
            return;
        }
        this.transform.localEulerAngles = new Vector3(0, 0, -90);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Example: a tree 0.1 units from treePoint snaps, while one at 0.2 returns to its start
        // position and angle. Once snapped, its Image stops taking raycasts, so it cannot be
        // grabbed again.
        if (Vector3.Distance(this.transform.position, treePoint.transform.position) <= 0.15f)
        {
            
            this.transform.localPosition = treePoint.transform.localPosition;
            GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            this.transform.localPosition = startPos;
            this.transform.localEulerAngles = startEulerAngle;
        }
        MessageManager.Instance.Dispatch(LittleGame.SendTreeMove, false);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendCarMove, CarMoveOP);
    }
}
