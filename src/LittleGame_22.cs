/*
 * A three-digit entry puzzle. Digits from SendNum build currentResult, backspace removes the last
 * digit, and SetNumShow redraws the three Text slots after each change. Confirm succeeds when the
 * entry equals result, showing success and then the settlement panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_22 : MonoBehaviour
{
    public Text num1;
    public Text num2;
    public Text num3;
    public Button btnConfirm;
    public Button btnBackSpace;
    /// <summary>
    /// The required answer is compared as a string, so the entry must match it character for
    /// character.
    /// </summary>
    string result = "999";
    [SerializeField]
    string currentResult = "";
    bool isFinish = false;
    void Start()
    {
        MessageManager.Instance.AddListener<string>(LittleGame.SendNum, GetNum);
        btnConfirm.onClick.AddListener(() => {
            // A mismatch shows ShowJudge(false); the click sound plays either way.
            if (currentResult == result && !isFinish)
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
            }
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
        btnBackSpace.onClick.AddListener(() =>
        {
            if (!isFinish)
            {
                if (currentResult.Length > 0)
                {
                    currentResult = currentResult.Remove(currentResult.Length - 1);
                    SetNumShow();
                }
                AudioManager.Instance.PlaySound(MusicType.Click);
            }
        });
    }

    private void GetNum(string t1)
    {
        // Accepts no more than three digits and ignores input after success.
        if (currentResult.Length < 3 && !isFinish)
        {
            currentResult += t1;
            SetNumShow();
        }
    }

    /// <summary>
    /// Fills the slots from right to left: num1 holds the newest digit and num3 the oldest. For
    /// example, the entry "12" shows "2" in num1, "1" in num2 and leaves num3 empty.
    /// </summary>
    void SetNumShow()
    {
        if (currentResult.Length == 1)
        {
            num1.text = currentResult;
            num2.text = string.Empty;
            num3.text = string.Empty;
        }
        else if (currentResult.Length == 2)
        {
            char[] tempHour = currentResult.ToCharArray();
            num1.text = tempHour[1].ToString();
            num2.text = tempHour[0].ToString();
            num3.text = string.Empty;
        }
        else if (currentResult.Length == 3)
        {
            char[] tempHour = currentResult.ToCharArray();
            num1.text = tempHour[2].ToString();
            num2.text = tempHour[1].ToString();
            num3.text = tempHour[0].ToString();
        }

        else
        {
            // Any other length, including zero after backspacing, clears all three slots.
            num1.text = string.Empty;
            num2.text = string.Empty;
            num3.text = string.Empty;
        }
    }

    void Update()
    {
        
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendNum, GetNum);
    }
}
