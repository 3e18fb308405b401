/*
 * Judges a memory game of SwitchImg cards. Each opened card reported through SendImgID raises
 * count and is stored in the list. Every second card is compared with the card before it. A
 * mismatch locks clicks, and CutTime then flips back every stored card, including earlier matches.
 * When the sixteenth card completes a match, the game is won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_65 : MonoBehaviour
{
    [SerializeField]
    int count;
    int get_Id;
    List<SwitchImg> listSwitchImg;
    // Start is called before the first frame update
    void Start()
    {
        listSwitchImg = new List<SwitchImg>();
        MessageManager.Instance.AddListener<int, SwitchImg>(LittleGame.SendImgID, GetImgID);
    }
    void GetImgID(int t1, SwitchImg s1)
    {
        if (GameGlobalController.GamePlay)
        {
            this.count++;
            this.listSwitchImg.Add(s1);
            // Odd counts only record the id. For example, id 4 at count 1 and id 4 at count 2 form
            // a match, and play moves on toward 16.
            if (this.count % 2 == 0 && this.count != 0)
            {
                if (t1 == this.get_Id)
                {
                    if (this.count == 16)
                    {
                        JudgePanel.Instance.ShowJudge(true, () =>
                        {
                            SettlementPanel.Instance.OpenPanel();
                        });
                    }
                }
                else
                {
                    // SendCanClick false locks every card until CutTime sends true again.
                    MessageManager.Instance.Dispatch(LittleGame.SendCanClick, false);
                    StartCoroutine(this.CutTime());
                }
            }
            // The id is saved after the check, so each even card is compared with the card opened
            // just before it.
            this.get_Id = t1;
        }
    }
    IEnumerator CutTime()
    {
        // Timing: failure shows after 1 s, the cards flip back at 2 s, and clicks unlock at 2.3 s.
        // Resetting count to 0 starts pairing again from the first card.
        yield return new WaitForSeconds(1f);
        JudgePanel.Instance.ShowJudge(false);
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < this.listSwitchImg.Count; i++)
        {
            this.listSwitchImg[i].IsOpen = false;
        }
        this.listSwitchImg.Clear();

        yield return new WaitForSeconds(0.3f);
        MessageManager.Instance.Dispatch(LittleGame.SendCanClick, true);
        this.count = 0;
    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<int, SwitchImg>(LittleGame.SendImgID, GetImgID);
    }
}
