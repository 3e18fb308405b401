/*
 * Moves the dog with the four arrow buttons. Each ButtonOp press or release message sets or clears
 * one direction flag, and Update moves dogTran by speed units per second along every held
 * direction. This continues until a SendHitItem message carries the dog's name, which shows
 * success and then the settlement panel.
 */
using UnityEngine;

public class LittleGame_20 : MonoBehaviour
{
    public Transform dogTran;
    /// <summary>
    /// The flags stay set between frames, so holding a button keeps the dog moving. Holding up and
    /// right moves it diagonally, and holding up and down cancels out.
    /// </summary>
    bool right, left, up, down;
    public float speed = 1;
    public bool isFinishFlag = false;
    void Start()
    {
        MessageManager.Instance.AddListener<bool>(ButtonOp.ButtonType.Down, ClickDown);
        MessageManager.Instance.AddListener<bool>(ButtonOp.ButtonType.Up, ClickUp);
        MessageManager.Instance.AddListener<bool>(ButtonOp.ButtonType.Left, ClickLeft);
        MessageManager.Instance.AddListener<bool>(ButtonOp.ButtonType.Right, ClickRight);
        MessageManager.Instance.AddListener<string>(LittleGame.SendHitItem, HitItem);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<bool>(ButtonOp.ButtonType.Down, ClickDown);
        MessageManager.Instance.RemoveListener<bool>(ButtonOp.ButtonType.Up, ClickUp);
        MessageManager.Instance.RemoveListener<bool>(ButtonOp.ButtonType.Left, ClickLeft);
        MessageManager.Instance.RemoveListener<bool>(ButtonOp.ButtonType.Right, ClickRight);
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendHitItem, HitItem);
    }

    void HitItem(string t1)
    {
        // Compares by name only, so any SendHitItem carrying the dog's name ends the game.
        if(dogTran.name == t1)
        {
            isFinishFlag = true;
            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
    }

    private void ClickRight(bool t1)
    {
        right = t1;
    }

    private void ClickLeft(bool t1)
    {
        left = t1;
    }

    private void ClickUp(bool t1)
    {
        up = t1;
    }

    private void ClickDown(bool t1)
    {
        down = t1;
    }

    void Update()
    {
        if (!isFinishFlag && GameGlobalController.GamePlay)
        {
            if (up)
            {
                // Translate uses the dog's own axes by default, so a rotated dog moves along its
                // rotated up and right.
                dogTran.Translate(new Vector3(0, speed * Time.deltaTime, 0));
            }
            if (down)
            {
                dogTran.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
            }
            if (left)
            {
                dogTran.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
            }
            if (right)
            {
                dogTran.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
            }
        }
    }
}
