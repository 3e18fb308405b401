/*
 * Text-answer puzzle: the confirm button compares the input field's text with the serialized
 * tagetNum. A match shows success at the field and then opens the settlement panel; a mismatch
 * shows failure and empties the field for a new attempt.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonInputJudge : MonoBehaviour
{

    public InputField input;
    public Button btnConfirm;
    [SerializeField]
    private int tagetNum;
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
            // The comparison is between strings, so "07" or " 7" fails against 7, and only the
            // plain decimal form of the number passes.
            if (input.text == tagetNum.ToString())
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(input.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(input.transform.position, false);
                input.text = string.Empty;
            }
        });
    }
}
