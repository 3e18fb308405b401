/*
 * Lay-flat game. While playing, keeping gravity.z at 0.9 or more for 3 s in a row wins with
 * ShowJudge(true), whose callback opens the settlement panel. Before then, any click plays the
 * click sound and shows a failed judge at the click point.
 */
using UnityEngine;

public class LittleGame_84 : MonoBehaviour
{
    private bool isFinish = false;
    /// <summary>
    /// Seconds of continuous flat holding. It goes back to 0 on the first frame gravity.z drops
    /// below 0.9.
    /// </summary>
    private float count = 0;
    void Start()
    {
        MessageManager.Instance.AddListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }

    private void GetClickItem(string t1, Vector3 t2)
    {
        if (isFinish == false)
        {
            AudioManager.Instance.PlaySound(MusicType.Click);
            JudgePanel.Instance.ShowJudge(t2, false, null);
        }
    }

    void Update()
    {
        if (isFinish == false&& GameGlobalController.GamePlay == true)
        {
            if (Input.gyro.gravity.z >= 0.9)
            {
                count += Time.deltaTime;
                // For example, at 60 fps with the device held steadily flat, about 180 frames
                // accumulate the 3 s.
                if (count >= 3)
                {
                    isFinish = true;
                    JudgePanel.Instance.ShowJudge(true, () =>
                    {
                        SettlementPanel.Instance.OpenPanel();
                    });
                }
            }
            else
            {
                count = 0;
            }
        }
       

    }
    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string, Vector3>(LittleGame.SendClickItemName, GetClickItem);
    }
}
