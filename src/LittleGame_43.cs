/*
 * Two independent mechanics share isFinish. One is a counter from 0 to 99 whose confirm succeeds
 * only at 7. The other is a gyro check: when gravity.y reaches 0.8 before the puzzle is solved,
 * the closed box is hidden, its open front and back are shown, and the bears appear and tween to
 * go_Point over half a second. Solving the counter first stops the box from opening later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LittleGame_43 : MonoBehaviour
{

    public GameObject goBox_Normal;
    public GameObject goBox_OpenFont;
    public GameObject goBox_OpenBack;
    public GameObject go_Bears;
    public GameObject go_Point;

    public Button btnLeft;
    public Button btnRight;
    public Button btnConfirm;
    public Text numText;
    /// <summary>
    /// The count starts at 0, so seven presses of the right button reach the answer.
    /// </summary>
    private int count;
    private bool isFinish;
    private bool isOpen;

    private void Start()
    {
        btnLeft.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            if (isFinish)
            {
                return;
            }
            count--;
            // The value is clamped at both ends: left at 0 stays 0, and right at 99 stays 99.
            if (count < 0)
            {
                count = 0;
            }
            numText.text = count.ToString();
        });
        btnRight.onClick.AddListener(() =>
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
            if (count == 7)
            {
                isFinish = true;
                JudgePanel.Instance.ShowJudge(numText.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                // A wrong count keeps its value, so the player can adjust it instead of starting
                // over.
                JudgePanel.Instance.ShowJudge(numText.transform.position, false);
            }
        });
    }

    private void Update()
    {
        if (!isOpen && !isFinish && GameGlobalController.GamePlay)
        {
            if (Input.gyro.gravity.y >= 0.8f)
            {
                // Set first so the box swap and the tween run only once.
                isOpen = true;
                goBox_Normal.SetActive(false);
                goBox_OpenFont.SetActive(true);
                goBox_OpenBack.SetActive(true);
                go_Bears.SetActive(true);
                go_Bears.transform.DOMove(go_Point.transform.position, 0.5f);
            }
        }
    }

    private void OnDestroy()
    {

    }

}
