/*
 * A counter puzzle. The add and reduce buttons keep count between 0 and 99 and show it in numText,
 * and confirm succeeds only when the count is 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_17 : MonoBehaviour
{
    public Button btn_Add;
    public Button btn_Reduce;
    public Text numText;

    public Button btn_Confirm;

    int count = 0;
    bool isFinishFlag = false;
    void Start()
    {
        numText.text = count.ToString();
        btn_Add.onClick.AddListener(() =>
        {
            count++;
            // Pressing add at 99 gives 100, which is reset to 99, so the count never exceeds two
            // digits.
            if (count >= 100)
            {
                count = 99;
            }
            numText.text = count.ToString();
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
        btn_Reduce.onClick.AddListener(() =>
        {
            count--;
            if (count < 0)
            {
                count = 0;
            }
            numText.text = count.ToString();
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
        btn_Confirm.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            // The click sound plays before this check, so confirms after success are still heard
            // but do nothing else.
            if (isFinishFlag)
            {
                return;
            }
            if (count == 4)
            {
                isFinishFlag = true;
                JudgePanel.Instance.ShowJudge(numText.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                // Any other count shows the judge at numText's position without the success
                // callback, and the player can keep adjusting.
                JudgePanel.Instance.ShowJudge(numText.transform.position);
            }
        });
    }

    private void Update()
    {
        
    }
}
