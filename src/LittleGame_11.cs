/*
 * A light-three-candles level. UserFire sends SendCandleFired when a candle's first child was
 * hidden before being shown, and each message adds one to count. The third message wins and opens
 * the settlement panel. Disabling the level zeroes the count, calls RestInfo on the fire's record,
 * shows go_fire again and hides every hideFire object.
 */
using System.Collections.Generic;
using UnityEngine;


public class LittleGame_11 : MonoBehaviour
{

    private int count;

    [SerializeField]
    private List<GameObject> hideFire;

    [SerializeField]
    private GameObject go_fire;

    private TransInfo fireInfo;

    private bool isFinishFlag;

    private void Start()
    {
        fireInfo = new TransInfo(go_fire.transform, Space.World);
        MessageManager.Instance.AddListener(LittleGame.SendCandleFired, GetCandleInfo);
    }

    private void GetCandleInfo()
    {
        if (!isFinishFlag)
        {
            count++;
            // Example: three separate candles lit give counts of 1, 2 and 3, and then the win;
            // later messages are ignored once isFinishFlag is set.
            if (count == 3)
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    /// <summary>
    /// Clears the count and the finish so the level can be won again.
    /// </summary>
    private void RestDatas()
    {
        count = 0;
        isFinishFlag = false;
        fireInfo.RestInfo();
        go_fire.SetActive(true);
        for (int i = 0, length = hideFire.Count; i < length; i++)
        {
            hideFire[i].SetActive(false);
        }
    }
    private void OnDisable()
    {
        RestDatas();
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener(LittleGame.SendCandleFired, GetCandleInfo);
    }
}
