/*
 * Place-then-tilt puzzle: a SendHitItem message sets isSetted only when it reports a hit on
 * target, and any other report clears it. While isSetted holds, Update waits for the sideways
 * gravity component to reach 0.7 in either direction. It then shows success, after which
 * settlement opens.
 */
using System;
using UnityEngine;

public class LittleGame_42 : MonoBehaviour
{

    public Transform point;
    public Transform target;
    [SerializeField]
    private bool isFinish;
    [SerializeField]
    private bool isSetted;

    private void Start()
    {
        MessageManager.Instance.AddListener<GameObject>(LittleGame.DropUI, DropUI);
        MessageManager.Instance.AddListener<Transform, bool>(LittleGame.SendHitItem, SendHitItem);
    }

    private void SendHitItem(Transform arg1, bool arg2)
    {
        if (arg2 && arg1 == target)
        {
            isSetted = true;
        }
        else
        {
            isSetted = false;
        }
    }

    /// <summary>
    /// Subscribed to DropUI, but does nothing with the object it receives.
    /// </summary>
    private void DropUI(GameObject obj)
    {

    }

    private void Update()
    {
        if (!isFinish && isSetted && GameGlobalController.GamePlay)
        {
            // Abs makes a tilt to the left count the same as one to the right; for example, a
            // gravity.x of -0.75 passes.
            if (Math.Abs(Input.gyro.gravity.x) >= 0.7f)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.DropUI, DropUI);
        MessageManager.Instance.RemoveListener<Transform, bool>(LittleGame.SendHitItem, SendHitItem);
    }
}
