/*
 * Input puzzle that accepts only one fixed text answer, compared character for character. Success
 * shows at the field and leads to settlement; a wrong answer shows failure without clearing the
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_52 : MonoBehaviour
{

    public InputField inputField;
    public Button btnConfirm;
    private bool isFinish;
    private void Start()
    {
        btnConfirm.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (isFinish)
            {
                return;
            }
            // No trimming is done, so surrounding spaces make the answer fail.
            if (inputField.text == "阿拉伯数字")
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(inputField.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(inputField.transform.position, false);
            }
        });
    }

}
