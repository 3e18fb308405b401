using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// Level where a triple tap moves the chicken aside to show the egg, and tapping the egg wins.
/// </summary>
public class LittleGame_06 : MonoBehaviour
{
    public GameObject chickenGo;

    public GameObject eggGo;

    public GameObject rootChick;

    [SerializeField]
    private List<Transform> restList;
    private List<TransInfo> tInfos;

    private bool isFinishFlag;

    private void Awake()
    {
        MessageManager.Instance.AddListener(LittleGame.SendThreeTimesClick, SendThreeTimesClick);
        MessageManager.Instance.AddListener<string,Vector3>(LittleGame.SendClickItemName, GetClickItemName);

        if (restList != null)
        {
            // Local-space snapshots, since the chick parents change during play.
            tInfos = new List<TransInfo>();
            for (int i = 0, length = restList.Count; i < length; i++)
            {
                TransInfo t = new TransInfo(restList[i], Space.Self);
                tInfos.Add(t);
            }
        }
 
    }

    /// <summary>
    /// Puts the egg and the chicken back under rootChick each time the level opens, undoing the
    /// reparenting done on a triple tap.
    /// </summary>
    private void OnEnable()
    {
        eggGo.transform.SetParent(rootChick.transform);
        chickenGo.transform.SetParent(rootChick.transform);
    }

    private void GetClickItemName(string itemName, Vector3 pos)
    {
        if (!isFinishFlag)
        {
            if (itemName == eggGo.name)
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(pos, true,()=> {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
    }

    /// <summary>
    /// rootChick is re-shown because the level may have hidden it; the egg hides until the next
    /// triple tap.
    /// </summary>
    private void RestDatas()
    {
        rootChick.SetActive(true);
        eggGo.GetComponent<Image>().enabled = false;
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
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
        MessageManager.Instance.RemoveListener(LittleGame.SendThreeTimesClick, SendThreeTimesClick);
    }

    private void SendThreeTimesClick()
    {
        // Only the first triple tap reveals the egg and moves the chicken.
        if (eggGo.GetComponent<Image>().enabled)
        {
            return;
        }
        // Reparenting the egg and chicken themselves lifts them out from under rootChick for the
        // reveal.
        eggGo.transform.parent = this.transform;
        chickenGo.transform.parent = this.transform;

        var _x = chickenGo.transform.localPosition.x;

        eggGo.GetComponent<Image>().enabled = true;
        // Slides the chicken 200 local units left over 0.3 s; e.g. x 50 ends at -150.
        chickenGo.transform.DOLocalMoveX(_x-200,0.3f).OnComplete(()=> {
            
        });
    }
}
