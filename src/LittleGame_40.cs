/*
 * Fixed-answer input puzzle: confirm accepts only the exact text "35" and shows success without a
 * position, then opens settlement. Any other text shows failure and clears the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_40 : MonoBehaviour
{

    public Button btnConfirm;
    public InputField inputField;
    private bool isFinish;

    private void Start()
    {
        btnConfirm.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            // After success, this flag means further presses only play the click sound.
            if (isFinish)
            {
                return;
            }
            if (inputField.text == "35")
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
                inputField.text = string.Empty;
            }
        });
    }

    private void Update()
    {

    }
}
