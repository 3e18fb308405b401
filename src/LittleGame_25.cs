/*
 * A counter puzzle. Add and reduce change count within 0 to 99 and show it in numText, and confirm
 * succeeds when count is 16, showing success at numText and then the settlement panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_25 : MonoBehaviour
{
    public Button btnReduce;
    public Button btnAdd;
    public Text  numText;
    int count = 0;
    bool isFinish = false;
    public Button btnConfirm;
    void Start()
    {
        btnAdd.onClick.AddListener(() => {
            // The count buttons stop changing the count after success but still play the click
            // sound.
            if (!isFinish)
            {
                count++;
                // Pressing add at 99 gives 100, which is clamped back to 99; in the same way,
                // pressing reduce at 0 leaves the count at 0.
                if (count >= 100)
                {
                    count = 99;
                }
                numText.text = count.ToString();
            }
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
        btnReduce.onClick.AddListener(() =>
        {
            if (!isFinish)
            {
                count--;
                if (count < 0)
                {
                    count = 0;
                }
                numText.text = count.ToString();
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
        });
        btnConfirm.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish)
            {
                if (count == 16)
                {
                    isFinish = true;
                    JudgePanel.Instance.ShowJudge(numText.transform.position, true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });

                }
                else
                {
                    // A wrong count shows the judge at numText without success, and the player can
                    // keep adjusting.
                    JudgePanel.Instance.ShowJudge(numText.transform.position);
                }
            }
        });
    }

    void Update()
    {
        
    }
}
