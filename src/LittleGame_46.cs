/*
 * Find-all puzzle: clicked item names are 1-based numbers. Each click shows the mask and circle at
 * index num - 1 and collects the number if it is new; on the tenth distinct number, the success
 * judge appears. Names that do not parse as numbers are only logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_46 : MonoBehaviour
{

    public List<GameObject> listMask;
    public List<GameObject> listQuan;
    public List<int> countList;
    private bool isFinish;

    private void Start()
    {
        countList = new List<int>();
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }

    private void GetClickItem(string arg1, Vector3 arg2)
    {
        if (isFinish)
        {
            return;
        }
        int num;
        if (int.TryParse(arg1, out num))
        {
            Debug.Log(num);
            // Example: the name "3" reveals listMask[2] and listQuan[2]. Clicking "3" again shows
            // them again but does not add to the count.
            listMask[num - 1].SetActive(true);
            listQuan[num - 1].SetActive(true);
            if (!countList.Contains(num))
            {
                countList.Add(num);
            }
            if (countList.Count == 10)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
        }
        else
        {
            Debug.Log("转换错误");
        }
    }

    private void Update()
    {

    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
}
