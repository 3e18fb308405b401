/*
 * A number-entry level. SendNum messages append digits to numText, Cancel deletes the last digit
 * and Confirm checks the entry. Entering 29 wins and opens the settlement panel; any other entry
 * is cleared with a failing judgment. Disabling the level empties the display.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class LittleGame05 : MonoBehaviour
{
    public Text numText;
    public Button btnConfirm;
    public Button btnCancel;

    private bool isFinishFlag;

    private void Awake()
    {
        MessageManager.Instance.AddListener<string>(LittleGame.SendNum, this.SendNum);
        btnConfirm.onClick.AddListener(ClickConfirm);
        btnCancel.onClick.AddListener(ClickCancel);
    }

    private void ClickCancel()
    {
        if (!string.IsNullOrEmpty(numText.text))
        {
            numText.text = numText.text.Remove(numText.text.Length - 1);
        }
        AudioManager.Instance.PlaySound(MusicType.Click);
    }

    private void ClickConfirm()
    {
        if (!isFinishFlag)
        {
            // Only the exact entry 29 passes, since SendNum refuses leading zeros and Trim drops
            // surrounding spaces; a wrong guess blanks the display for a fresh try.
            if (numText.text.Trim() == "29")
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(numText.transform.position, true,()=> {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                numText.text = string.Empty;
                JudgePanel.Instance.ShowJudge(numText.transform.position, false);
            }
        }
        AudioManager.Instance.PlaySound(MusicType.Click);
    }
    private void RestDatas()
    {
        numText.text = string.Empty;
    }
    private void OnDisable()
    {
        RestDatas();
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendNum, this.SendNum);
    }

    private void SendNum(string _num)
    {
        // A leading zero is dropped: tapping 0 on an empty display leaves it empty.
        if (_num == "0" && string.IsNullOrEmpty(numText.text))
        {
            return;
        }
        // At most three digits are kept: with "123" shown, a further tap is ignored.
        if (numText.text.Length < 3)
        {
            numText.text += _num;
        }
    }
}
