/*
 * Drives a car that rolls after a tap, pauses while the tree is held and resets after hitting a
 * hazard. A tap adds physics, sets the start flag and broadcasts SendCarMove true. Update then
 * moves the car each frame. A collision either wins at End or, after hell, schedules Rest, which
 * restores the start pose and broadcasts SendCarMove false. treeMove follows SendTreeMove
 * messages, subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CarMove : MonoBehaviour, IPointerClickHandler
{
    private float speed = 1f;
    private bool isStartFlag;
    private Vector3 startPos;
    private Vector3 startAngle;

    private bool cantMove;
    private bool treeMove;
    public void OnPointerClick(PointerEventData eventData)
    {
        // Taps while the tree is held are ignored, so the car cannot start during placement.
        if (treeMove)
        {
            return;
        }
        // A new Rigidbody2D is added per tap; reaching End or Rest removes it.
        this.gameObject.AddComponent<Rigidbody2D>();
        isStartFlag = true;
        MessageManager.Instance.Dispatch(LittleGame.SendCarMove,true);
    }

    private void TreeMove(bool t1)
    {
        treeMove = t1;
    }

    private void Start()
    {
        startPos = this.transform.position;
        startAngle = this.transform.localEulerAngles;
        MessageManager.Instance.AddListener<bool>(LittleGame.SendTreeMove, TreeMove);
    }

    private void Update()
    {
        if (isStartFlag)
        {
            if (!cantMove)
            {
                if (!treeMove)
                {
                    if (GameGlobalController.GamePlay)
                    {
                        // Translate works in local space: at speed 1 and a 0.02 s frame, the car
                        // moves 0.02 units along its own x axis.
                        this.transform.Translate(speed * Time.deltaTime, 0, 0);
                    }
                }
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Reaching End wins and removes the body.
        if (collision.transform.name == "End")
        {
            if (GameGlobalController.GamePlay)
            {
                isStartFlag = false;
                Destroy(GetComponent<Rigidbody2D>());
                JudgePanel.Instance.ShowJudge(collision.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
        else if (collision.transform.name == "hell")
        {
            // Freezing stops Update at once, and Invoke by name calls Rest one second later, so
            // the hit plays out before the reset.
            cantMove = true;
            Invoke("Rest", 1f);
        }
    }

    private void Rest()
    {
        cantMove = false;
        isStartFlag = false;
        Destroy(GetComponent<Rigidbody2D>());
        this.transform.position = startPos;
        this.transform.localEulerAngles = startAngle;

        // TreeTouch takes this false as the signal to accept input again and re-checks where the
        // tree sits.
        MessageManager.Instance.Dispatch(LittleGame.SendCarMove, false);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendTreeMove, TreeMove);
    }
}
