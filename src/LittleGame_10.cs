/*
 * A level won by moving the moon. When a SendMoveUI message names targetMoon during play, the moon
 * and go_flowerDown hide, go_flower shows, and a winning judgment without a position leads to the
 * settlement panel. Start records TransInfo for resetList. Disabling the level calls RestInfo on
 * each record and restores the three objects.
 */
using System.Collections.Generic;
using UnityEngine;


public class LittleGame_10 : MonoBehaviour
{

    public GameObject go_flower;
    public GameObject go_flowerDown;

    public Transform targetMoon;

    [SerializeField]
    private List<Transform> resetList;
    private List<TransInfo> tInfos;

    private void Start()
    {
        tInfos = new List<TransInfo>();
        // A missing list still leaves tInfos as an empty list, so RestDatas then loops zero times.
        if (resetList != null)
        {
            for (int i = 0, length = resetList.Count; i < length; i++)
            {
                TransInfo info = new TransInfo(resetList[i], Space.World);
                tInfos.Add(info);
            }
        }
        MessageManager.Instance.AddListener<Transform>(LittleGame.SendMoveUI, SendMoveUI);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<Transform>(LittleGame.SendMoveUI, SendMoveUI);
    }

    private void SendMoveUI(Transform t1)
    {
        if (t1 == targetMoon)
        {
            if (GameGlobalController.GamePlay)
            {
                targetMoon.gameObject.SetActive(false);
                go_flowerDown.SetActive(false);
                go_flower.SetActive(true);
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    private void RestDatas()
    {
        if (tInfos != null)
        {
            for (int i = 0; i < tInfos.Count; i++)
            {
                tInfos[i].RestInfo();
            }
        }
        // These three lines undo what SendMoveUI changed, so the level is ready for the next
        // visit.
        targetMoon.gameObject.SetActive(true);
        go_flowerDown.SetActive(true);
        go_flower.SetActive(false);
    }

    private void OnDisable()
    {
        RestDatas();
    }
}
