/*
 * A pick-the-right-item level. DragAndSelect broadcasts SelectItem with the tapped object and its
 * world point. SelectItem then shows a winning judgment and the settlement panel for targetGo, or
 * a failing judgment for anything else. Start takes TransInfo records for alltrans, and disabling
 * the level calls RestInfo on each.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LittleGame04 : MonoBehaviour
{
    public GameObject targetGo;

    public bool isFinishFlag;

    [SerializeField]
    private List<Transform> alltrans;
    private List<TransInfo> tInfos;

    private void Start()
    {
        MessageManager.Instance.AddListener<GameObject, Vector3>(LittleGame.SelectItem, SelectItem);

        tInfos = new List<TransInfo>();
        for (int i = 0, length = alltrans.Count; i < length; i++)
        {
            TransInfo info = new TransInfo(alltrans[i],Space.World);
            tInfos.Add(info);
        }
    }

    private void RestDatas()
    {
        // tInfos is still null if the level is disabled before Start has run, so the check
        // prevents a null access.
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
        MessageManager.Instance.RemoveListener<GameObject, Vector3>(LittleGame.SelectItem, SelectItem);
    }

    private void SelectItem(GameObject go, Vector3 pos)
    {
        // Once the level is won, further selections show no judgment at all.
        if (!isFinishFlag)
        {
            if (targetGo == go)
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(pos, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(pos, false);
            }
        }
    }
}
