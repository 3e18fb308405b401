/*
 * Input puzzle whose only accepted answer is the exact text "0". Success shows at the field and
 * opens settlement; a wrong answer shows failure at the field and, unlike LittleGame_40, keeps the
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_51 : MonoBehaviour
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
            // "00" or " 0" fail, because the check is a plain string comparison.
            if (inputField.text == "0")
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

    private void Update()
    {

    }
}
