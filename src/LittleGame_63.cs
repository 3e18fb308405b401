/*
 * A sleep puzzle. Start takes a TransInfo snapshot of every object in listGo. While goSleep is
 * hidden, any drag from SendDragItem counts as a mistake: it shows failure, plays goCry for 1 s
 * followed by goWake, and calls RestInfo on every snapshot. Shaking the device during play turns
 * goSleep on. While goSleep is shown, only dragging targetTool wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_63 : MonoBehaviour
{
    public List<GameObject> listGo;
    public List<TransInfo> infos;
    public GameObject goSleep;
    public GameObject goCry;
    public GameObject goWake;
    public GameObject targetTool;
    bool isFinish;
    Coroutine currentTine;

    /// <summary>
    /// This is the smallest rise in Input.acceleration.y from one frame to the next that counts as
    /// a shake.
    /// </summary>
    private float distance = 0.3f;
    float acceleration_oldY;
    int count;
    // Start is called before the first frame update
    void Start()
    {
        infos = new List<TransInfo>();
        for (int i = 0; i < listGo.Count; i++)
        {
            TransInfo tran = new TransInfo(listGo[i].transform, Space.Self);
            this.infos.Add(tran);

        }

        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendDragItem, GetDragItem);
    }

    // Update is called once per frame
    void Update()
    {
        if (isFinish) return;
        if (!goSleep.activeSelf && GameGlobalController.GamePlay)
        {
            // The reading is compared with the previous frame's. For example, 0.1 followed by 0.45
            // is a rise of 0.35, which passes the 0.3 threshold.
            float temp = Input.acceleration.y;
            float angle = temp - acceleration_oldY;
            acceleration_oldY = temp;
            if (angle >= distance)
            {
                // A rise adds to count only while the absolute value of gravity.x is at least 0.5.
                // The third counted shake moves on to sleep.
                if (Mathf.Abs(Input.gyro.gravity.x) >= 0.5f)
                {
                    count++;
                }
                if (count > 2)
                {
                    // Stopping the pending cry/wake coroutine keeps it from turning goWake back on
                    // after the sleep state is set.
                    if (currentTine != null)
                    {
                        StopCoroutine(currentTine);
                    }
                    goSleep.SetActive(true);
                    goCry.SetActive(false);
                    goWake.SetActive(false);
                }
            }
        }

    }

    void GetDragItem(GameObject t1)
    {
        if (isFinish) return;

        // While sleeping, drags of anything other than targetTool are ignored without feedback.
        if (goSleep.activeSelf)
        {
            if (t1 == targetTool)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            return;
        }
        JudgePanel.Instance.ShowJudge(false);
        // Stopping the old coroutine before starting a new one keeps only one cry/wake sequence
        // running, so repeated drags restart the 1 s timer.
        if (currentTine != null)
        {
            StopCoroutine(currentTine);
        }
        if (!goSleep.activeSelf)
        {
            currentTine = StartCoroutine(CutTime());
        }
        for (int i = 0; i < infos.Count; i++)
        {
            infos[i].RestInfo();
        }
    }
    IEnumerator CutTime()
    {
        goCry.SetActive(true);
        goWake.SetActive(false);
        yield return new WaitForSeconds(1f);
        goCry.SetActive(false);
        goWake.SetActive(true);

    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendDragItem, GetDragItem);
    }
}
