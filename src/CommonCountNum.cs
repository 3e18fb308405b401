/*
 * Counter puzzle: two buttons step an integer between 0 and 99 and show it in numText, and the
 * confirm button compares it with targetCount. A match sets isFinish, which makes every button
 * ignore later clicks, and shows the success judge at the number; its callback then opens the
 * settlement panel. A mismatch shows the failure judge and keeps the count, so the player can
 * adjust it and try again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonCountNum : MonoBehaviour
{

    public Button btn_Reduce;
    public Button btn_Add;
    public Button btnConfirm;
    public Text numText;
    /// <summary>
    /// Both the starting value and the answer are set in the inspector; with the defaults, eleven
    /// presses of the add button take 10 to 21.
    /// </summary>
    public int count = 10;
    public int targetCount = 21;
    private bool isFinish;

    private void Start()
    {
        btn_Reduce.onClick.AddListener(() =>
        {
            // The click sound plays before the isFinish check, so the buttons still make a sound
            // after the puzzle is solved.
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (isFinish)
            {
                return;
            }
            count--;
            // The value is clamped rather than wrapped, so pressing reduce at 0 keeps it at 0.
            if (count < 0)
            {
                count = 0;
            }
            numText.text = count.ToString();
        });
        btn_Add.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (isFinish)
            {
                return;
            }
            count++;
            if (count > 99)
            {
                count = 99;
            }
            numText.text = count.ToString();
        });
        btnConfirm.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (isFinish)
            {
                return;
            }
            if (targetCount == count)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(numText.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(numText.transform.position, false);
            }
        });
    }

    private void Update()
    {

    }
}
