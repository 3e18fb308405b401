/*
 * A keypad puzzle. Digits arrive through the SendNum message and are appended to numText, and
 * backspace trims the last character. Confirm compares the trimmed text with a fixed code and, on
 * a match, shows success and then the settlement panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_15 : MonoBehaviour
{
    public Button btn_BackSpace;
    public Button btn_Confirm;
    public Text numText;

    bool isFinishFlag = false;
    void Start()
    {
        MessageManager.Instance.AddListener<string>(LittleGame.SendNum, GetNum);
        btn_BackSpace.onClick.AddListener(ClickBackSpace);
        btn_Confirm.onClick.AddListener(ClickConfirm);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendNum, GetNum);
    }

    private void GetNum(string t1)
    {
        // The length is checked before appending, so input stops once the text reaches 17
        // characters; for example, a 16-character text plus "5" becomes 17 and accepts nothing
        // more.
        if (numText.text.Length < 17)
        {
            numText.text += t1;
        }
    }

    private void ClickConfirm()
    {
        // After the first correct answer, later presses only play the click sound.
        if (!isFinishFlag)
        {
            if (numText.text.Trim() == "88746")
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(numText.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(numText.transform.position);
            }
        }
        AudioManager.Instance.PlaySound(MusicType.Click);
    }
    private void ClickBackSpace()
    {
        if (!string.IsNullOrEmpty(numText.text))
        {
            numText.text = numText.text.Remove(numText.text.Length - 1);
        }
        AudioManager.Instance.PlaySound(MusicType.Click);
    }
}
