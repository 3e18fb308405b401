/*
 * Sorting puzzle fed by the DropUI message: each dropped object is recorded, and dropping goTarget
 * sets isDropMoney. Confirm succeeds only when exactly three objects were dropped and goTarget was
 * not among them. Otherwise it shows failure, moves every item back through its TransInfo
 * snapshot, reactivates it and clears the record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_41 : MonoBehaviour
{

    public Button btnConfirm;

    public List<GameObject> listRubbish;
    public GameObject goTarget;
    private bool isFinish;

    public List<GameObject> listItems;

    /// <summary>
    /// Rebuilt in Start with one snapshot per listItems entry in the same order, so listTrans[i]
    /// belongs to listItems[i].
    /// </summary>
    public List<TransInfo> listTrans;
    private bool isDropMoney;

    private void Start()
    {
        btnConfirm.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (isFinish)
            {
                return;
            }
            // Example: dropping three rubbish items passes; dropping those three plus goTarget
            // gives a count of four and sets isDropMoney, which fails both tests.
            if (listRubbish.Count == 3 && isDropMoney == false)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(false);
                // Reactivation is needed because the drop zone deactivates every object it
                // receives.
                for (int i = 0, max = listItems.Count; i < max; i++)
                {
                    listTrans[i].RestInfo();
                    listItems[i].SetActive(true);
                }
                isDropMoney = false;
                listRubbish.Clear();
            }
        });
        // This registration is paired with the removal in OnDestroy.
        MessageManager.Instance.AddListener<GameObject>(LittleGame.DropUI, DropItem);

        listTrans = new List<TransInfo>();
        for (int i = 0, max = listItems.Count; i < max; i++)
        {
            listTrans.Add(new TransInfo(listItems[i].transform));
        }
    }

    private void DropItem(GameObject obj)
    {
        if (goTarget == obj)
        {
            isDropMoney = true;
        }
        listRubbish.Add(obj);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.DropUI, DropItem);
    }
}
