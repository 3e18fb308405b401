/*
 * Checks for two objects tapped at nearly the same time, reported through SendClickTime. The first
 * report opens a 0.1 s window. If exactly two objects arrived by then, the game is won. Otherwise
 * a failure mark is shown at the first object, and the list and the window flag are reset for
 * another try.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_60 : MonoBehaviour
{
    bool isFinish;
    bool isStartCount;
    List<GameObject> clickGos;
    void Start()
    {
        clickGos = new List<GameObject>();
        MessageManager.Instance.AddListener<GameObject, System.DateTime>(LittleGame.SendClickTime, GetClickTime);
    }
    void GetClickTime(GameObject t1, System.DateTime t2)
    {
        clickGos.Add(t1);

    }

    void Update()
    {
        if (isFinish) return;
        // isStartCount keeps a second window from starting while one is pending.
        if (clickGos.Count > 0 && !isStartCount)
        {
            isStartCount = true;
            StartCoroutine(CutTime());

        }



    }
    IEnumerator CutTime()
    {
        
        yield return new WaitForSeconds(0.1f);
        // Exactly two are needed, so three or more taps in one window fail just like a single tap.
        if (clickGos.Count == 2)
        {
            isFinish = true;
            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
        else
        {
            if (clickGos.Count> 0)
            {
                JudgePanel.Instance.ShowJudge(clickGos[0].transform.position, false);
            }
            clickGos.Clear();
            isStartCount = false;
        }
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject, System.DateTime>(LittleGame.SendClickTime, GetClickTime);
    }
}
