/*
 * A two-contact level. ColliderTouchArea triggers broadcast a name on entry and on exit.
 * GetHitInfo adds entries, RemoveHitInfo drops them, and the level is won when two entries are
 * held at once. Start records TransInfo for resetList; disabling the level clears the list and the
 * finish flag and calls RestInfo on each record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;




public class LittleGame_12 : MonoBehaviour
{

    [SerializeField]
    private List<Transform> resetList;
    private List<TransInfo> tInfos;

    private List<string> list = new List<string>();

    private bool isFinishFlag;

    private void Start()
    {
        tInfos = new List<TransInfo>();
        if (resetList != null)
        {
            for (int i = 0, length = resetList.Count; i < length; i++)
            {
                TransInfo info = new TransInfo(resetList[i], Space.World);
                tInfos.Add(info);
            }
        }
        MessageManager.Instance.AddListener<string>(LittleGame.SendColliderHit, GetHitInfo);
        MessageManager.Instance.AddListener<string>(LittleGame.SendRemoveColliderHit, RemoveHitInfo);
    }

    private void RemoveHitInfo(string t1)
    {
        // List.Remove drops only the first matching entry and does nothing if the name is absent,
        // as for an exit whose entry came while play was off.
        list.Remove(t1);
    }

    private void GetHitInfo(string t1)
    {
        if (!isFinishFlag)
        {
            if (GameGlobalController.GamePlay)
            {
                // Names are not deduplicated, so two entries for one name also count. Example: A
                // enters, giving [A]; A leaves, giving []; A then B enter, giving [A, B], a count
                // of 2 and the win.
                list.Add(t1);
                if (list.Count == 2)
                {
                    isFinishFlag = true;

                    JudgePanel.Instance.ShowJudge(true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });
                }
            }
        }
    }
    /// <summary>
    /// Clears the hits and the finish so the level can be won again.
    /// </summary>
    private void RestDatas()
    {
        list.Clear();
        isFinishFlag = false;
        if (tInfos != null)
        {
            for (int i = 0, length = tInfos.Count; i < length; i++)
            {
                tInfos[i].RestInfo();
            }
        }
    }
    private void OnDisable()
    {
        RestDatas();
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendColliderHit, GetHitInfo);
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendRemoveColliderHit, RemoveHitInfo);
    }
}
