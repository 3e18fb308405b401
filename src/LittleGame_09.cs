/*
 * A tilt-then-tap level. While the letter is closed and play is on, Update reads the gyroscope and
 * opens the letter once gravity's y component reaches 0.5. After that, a SendClickItemName naming
 * goTarget wins and opens the settlement panel. OnDisable closes the letter again.
 */
using UnityEngine;

public class LittleGame_09 : MonoBehaviour
{

    public GameObject go_LetterClose;
    public GameObject go_LetterOpen;

    public GameObject goTarget;


    public int count;

    private bool isFinishFlag;
    private bool isShowPic;
    private float limitTime;

    private bool isLimit;

    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
    }

    private void GetClickItemName(string itemName, Vector3 pos)
    {
        // The else branch also covers clicks before the letter opens and after the win, so these
        // get a failing judgment too.
        if (isShowPic && !isFinishFlag && itemName == goTarget.name)
        {
            isFinishFlag = true;
            JudgePanel.Instance.ShowJudge(pos, true, () =>
            {
                SettlementPanel.Instance.OpenPanel();
            });
        }
        else
        {
            JudgePanel.Instance.ShowJudge(pos, false);
        }
    }

    private void Update()
    {
        if (!isShowPic)
        {
            if (GameGlobalController.GamePlay)
            {
                Quaternion rotation = Input.gyro.attitude;

                // For example, a gravity reading of (0, 0.6, -0.8) opens the letter, while (0, -1,
                // 0) does not. The return skips the count check on that frame.
                if (Input.gyro.gravity.y >= 0.5f)
                {
                    isShowPic = true;
                    go_LetterClose.SetActive(false);
                    go_LetterOpen.SetActive(true);
                    return;
                }
                // count is set to zero whenever the attitude quaternion's y component is zero or
                // more.
                if (rotation.y >= 0)
                {
                    count = 0;
                }
            }

        }

    }

    /// <summary>
    /// Closes the letter again, so a revisited level needs the tilt once more.
    /// </summary>
    private void OnDisable()
    {
        isFinishFlag = false;
        isShowPic = false;
        go_LetterClose.SetActive(true);
        go_LetterOpen.SetActive(false);
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItemName);
    }
}
