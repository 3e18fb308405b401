/*
 * Each star answers a tap: the star with starLevel 5 shows OkGo and wins, and any other star gives
 * a failing judgment.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class OpenOk : MonoBehaviour, IPointerDownHandler
{
    public int starLevel;

    public GameObject OkGo;

    /// <summary>
    /// Static, so it is shared by every OpenOk. Once any star wins, all stars stop responding, and
    /// disabling any one of them re-arms them all.
    /// </summary>
    private static bool isFinsihFlag;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isFinsihFlag)
        {
            if (starLevel == 5)
            {
                isFinsihFlag = true;
                OkGo.SetActive(true);
                JudgePanel.Instance.ShowJudge(this.transform.position, true, () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
            }
            else
            {
                JudgePanel.Instance.ShowJudge(this.transform.position, false);
            }
            AudioManager.Instance.PlaySound(MusicType.Click);
        }
    }

    private void OnDisable()
    {
        isFinsihFlag = false;
        OkGo.SetActive(false);
    }
}
