/*
 * A keypad puzzle. Digit strings arrive through SendNum and are appended to numText, which shows
 * "0" when empty. Backspace removes the last character. Confirm wins when the text equals "965";
 * otherwise it resets the text to "0" and shows failure. Both buttons play the click sound even
 * after the game is won.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_69 : MonoBehaviour
{
    AudioSource audioSource;
    
    public GameObject goZoom;
    public Text numText;
    public Button btnBackSpace;
    public Button btnConfirm;
    bool isFinish;
    void Start()
    {
        MessageManager.Instance.AddListener<string>(LittleGame.SendNum, GetNum);

        numText.text = "0";
        btnBackSpace.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                // The length check protects Remove. Deleting the last digit leaves an empty
                // string, which the next check turns back into "0".
                if (numText.text.Length > 0)
                {
                    numText.text = numText.text.Remove(numText.text.Length - 1);
                }
                if (numText.text.Length == 0)
                {
                    numText.text = "0";
                }
            }
        });
        btnConfirm.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                if (numText.text == "965")
                {
                    isFinish = true;
                    JudgePanel.Instance.ShowJudge(true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });


                    return;
                }
                numText.text = "0";
                JudgePanel.Instance.ShowJudge(false);
            }
        });
    }

    void GetNum(string t1)
    {
        // A lone "0" is replaced, not appended to, so pressing 9 gives "9" rather than "09".
        if (numText.text == "0")
        {
            numText.text = t1;
            return;
        }
        // Input stops at ten characters, and further digits are dropped.
        if (numText.text.Length < 10) numText.text += t1;
    }

    void Update()
    {

    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(LittleGame.SendNum, GetNum);
    }
}
