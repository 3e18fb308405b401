/*
 * A draggable hole in a whack-a-mole game. A hole rises when SendRandomID broadcasts its holeID.
 * Releasing a hole while it overlaps target wins. Otherwise the hole sinks and broadcasts a new
 * random id. CanOperationPanel is false from press until the new id is picked. PointUpRestTrans
 * also calls SendRandomID.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class OutHole : DragUI, IDropHandler
{
    public int holeID;
    bool isDrag;

    public GameObject target;
    public bool isHitTarget;

    protected override void Start()
    {
        base.Start();
        MessageManager.Instance.AddListener<int>(LittleGame.SendRandomID, GetRandomID);
    }
    void GetRandomID(int t1)
    {
        if (t1 == holeID)
        {
            UpAni();
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        isDrag = true;
    }
    void UpAni()
    {
        // Local y 0 is the raised position, and -100 is the sunk position.
        this.transform.DOLocalMoveY(0, 0.3f);
    }
    void DownAni()
    {
        this.transform.DOLocalMoveY(-100, 0.3f);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // CanOperationPanel is turned back on only in SendRandomID, so a winning release leaves it
        // false.
        GameGlobalController.CanOperationPanel = false;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);

        if(isHitTarget)
        {
            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
        else
        {
            SendRandomID();
        }

        isDrag = false;
    }
    public void SendRandomID()
    {
        if (isDrag)
        {
            // While dragging, the hole jumps straight to -100 instead of tweening there.
            this.transform.localPosition = new Vector3(0, -100, 0);
        }
        else
        {
            DownAni();
        }

        // Random.Range with int arguments excludes the upper bound, so index is 1, 2 or 3. If the
        // roll equals holeID, it is bumped up by one. For example, hole 3 rolling 3 sends 4.
        int index = Random.Range(1, 4);
        if (index == holeID)
        {
            if (index == 4)
            {
                index--;
            }
            else if (index == 1)
            {
                index++;
            }
            else
            {
                index++;
            }
        }
        GameGlobalController.CanOperationPanel = true;
        MessageManager.Instance.Dispatch<int>(LittleGame.SendRandomID, index);

    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<int>(LittleGame.SendRandomID, GetRandomID);
    }
    /// <summary>
    /// Only overlap with target changes isHitTarget; other colliders are ignored.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform == target.transform)
        {
            this.isHitTarget = true;


        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform == target.transform)
        {
            this.isHitTarget = false;

        }
    }
    public void OnDrop(PointerEventData eventData)
    {

    }
}
