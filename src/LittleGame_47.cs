/*
 * Order puzzle: clicked item names are the numbers 1 to 4. Each first click on a number shows a
 * badge on image num - 1, using the sprite for that click's position in the sequence. After four
 * distinct clicks, a 0.5 s coroutine judges the order. Only 1, 2, 3, 4 succeeds; any other order
 * shows failure, hides every badge and clears the list so the puzzle can be replayed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_47 : MonoBehaviour
{

    public Sprite[] sps_num;
    public Image[] imgNum;

    private List<int> listNum;
    private bool isFinish;
    private void Start()
    {
        listNum = new List<int>();
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClikItem);
    }

    private void GetClikItem(string arg1, Vector3 arg2)
    {
        if (isFinish)
        {
            return;
        }
        int num = int.Parse(arg1);
        if (!listNum.Contains(num))
        {
            // Read before Add, so the first click gets sps_num[0], the second gets sps_num[1], and
            // so on.
            imgNum[num - 1].sprite = sps_num[listNum.Count];
            imgNum[num - 1].gameObject.SetActive(true);
            listNum.Add(num);
            if (listNum.Count == 4)
            {
                bool isSortCorrect = false;
                for (int i = 0, max = listNum.Count; i < max; i++)
                {
                    // Position i must hold i + 1. Example: for 1, 2, 4, 3 the loop passes i=0 and
                    // i=1, but at i=2 the value 4 - 1 is 3, not 2, so it breaks with false.
                    if ((listNum[i] - 1) == i)
                    {
                        isSortCorrect = true;
                    }
                    else
                    {
                        isSortCorrect = false;
                        break;
                    }
                }
                StartCoroutine(CutTime(isSortCorrect));
            }
        }
    }

    private IEnumerator CutTime(bool _isSortCorrect)
    {
        // Panel operation is off during the pause and is restored before the verdict.
        GameGlobalController.CanOperationPanel = false;
        yield return new WaitForSeconds(0.5f);
        GameGlobalController.CanOperationPanel = true;
        if (_isSortCorrect)
        {
            // isFinish is set only on this branch, so a wrong order leaves the puzzle open.
            isFinish = true;

            JudgePanel.Instance.ShowJudge(true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
        else
        {
            JudgePanel.Instance.ShowJudge(false);
            for (int i = 0; i < imgNum.Length; i++)
            {
                imgNum[i].gameObject.SetActive(false);
            }
            listNum.Clear();
        }
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClikItem);
    }
}
