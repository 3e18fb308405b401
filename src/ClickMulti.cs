/*
 * Counts rapid presses. On the third press with each gap under 400 ms, it broadcasts
 * SendThreeTimesClick, resets, and hides itself unless isShow is set.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;




public class ClickMulti : MonoBehaviour, IPointerDownHandler
{
    public bool isShow;

    DateTime firstTime;
    public int count;

    public void OnPointerDown(PointerEventData eventData)
    {
        DateTime time = DateTime.Now;
        if (firstTime == default(DateTime))
        {
            firstTime = time;
            count++;
            return;
        }

        TimeSpan subtract = time - firstTime;
        // Example: presses at 0, 300 and 650 ms give gaps of 300 and 350, so count reaches 3. A
        // 500 ms gap clears everything, and that press does not start a new run.
        if (subtract.TotalMilliseconds < 400f)
        {
            firstTime = time;
            count++;

            if (count == 3)
            {
                MessageManager.Instance.Dispatch(LittleGame.SendThreeTimesClick);
                RestData();
                if (!isShow)
                    this.gameObject.SetActive(false);
            }
        }
        else
        {
            RestData();
            return;
        }
    }

    private void RestData()
    {
        count = 0;
        firstTime = default(DateTime);
    }
}
