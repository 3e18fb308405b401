/*
 * Number picker: the left and right buttons step a value clamped to 0..99 and show it in numText,
 * and confirm judges it at numText's position. Only 6 wins; any other value gets a wrong judgement
 * and can be changed and confirmed again. After the win the arrows still play the click sound but
 * change nothing, and confirm returns at once.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 装套娃
/// </summary>
public class LittleGame_34 : MonoBehaviour
{
    public Button btnLeft;
    public Button btnRight;
    public Button btnConfirm;
    public Text numText;

    /// <summary>
    /// 被选择的数字
    /// </summary>
    private int count;

    private bool isFinish;

    void Start()
    {
        btnLeft.onClick.AddListener(delegate {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish) {
                count--;
                // Example: at 0, pressing left gives -1, which is clamped back to 0.
                if (count < 0) {
                    count = 0;
                }
                numText.text = count.ToString();
            }
        });
        btnRight.onClick.AddListener(delegate {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (!isFinish) {
                count++;
                if (count > 99) {
                    count = 99;
                }
                numText.text = count.ToString();
            }
        });

        btnConfirm.onClick.AddListener(delegate {
            if (isFinish) {
                return;
            }
            if (count == 6) {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(numText.transform.position,true, delegate {
                    SettlementPanel.Instance.OpenPanel();
                });
                
            } else {
                JudgePanel.Instance.ShowJudge(numText.transform.position,false);
            }
        });
    }

  
}
