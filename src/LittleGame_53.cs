/*
 * Simultaneous-tap puzzle fed by SendClickTime: each distinct clicked object is collected. Update
 * starts a 0.2 s window at the first click. When the window closes, exactly three collected
 * objects mean success; otherwise the list and timer reset and failure shows, so a new window can
 * start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class LittleGame_53 : MonoBehaviour
{

    public List<GameObject> clickGos;
    public DateTime currentClickTime;
    private bool isFinish;

    private void Start()
    {
        currentClickTime = DateTime.MinValue;
        clickGos = new List<GameObject>();
        MessageManager.Instance.AddListener<GameObject, DateTime>(LittleGame.SendClickTime, GetClickTime);
    }

    private void GetClickTime(GameObject arg1, DateTime arg2)
    {
        if (!clickGos.Contains(arg1))
        {
            clickGos.Add(arg1);
        }
    }

    private void Update()
    {
        // currentClickTime acts as a latch: MinValue means no window is running, so the coroutine
        // starts only once per attempt. The timestamp carried by the message is not used.
        if (!isFinish && clickGos.Count > 0 && currentClickTime == DateTime.MinValue)
        {
            currentClickTime = DateTime.Now;
            StartCoroutine(CutTime());
        }
    }

    private IEnumerator CutTime()
    {
        GameGlobalController.CanOperationPanel = false;
        yield return new WaitForSeconds(0.2f);
        GameGlobalController.CanOperationPanel = true;
        // Example: tapping three objects within 0.2 s passes, while two, or four distinct ones,
        // fail.
        if (clickGos.Count == 3)
        {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });

        }
        else
        {
            clickGos.Clear();
            currentClickTime = DateTime.MinValue;
            JudgePanel.Instance.ShowJudge(false);
        }
    }


    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject, DateTime>(LittleGame.SendClickTime, GetClickTime);

    }
}
