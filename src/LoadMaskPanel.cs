/*
 * Blocks play behind a health mask and turns a click on it into a rewarded-ad offer for health. A
 * click logs an operation mark and opens a small tip. Confirming the tip requests an ad through
 * NetWorkManager. When AdConfig.value is 1 the flow then waits on AdAndroidCallBack events;
 * otherwise it claims the award at once. The award shows the health popup, refreshes health
 * through MessageManager and may enter the current level first, while isPlayAd keeps a second
 * request from starting while one is pending.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadMaskPanel : MonoBehaviour
{
    public GameObject rootPanel;
    public GameObject defineClick;
    public Button btnClickMask;
    public static LoadMaskPanel Instance { get; private set; }


    /// <summary>
    /// True from the moment an ad is requested until the request fails, the ad reports shown or
    /// error, or the direct award answers; while true, confirming the tip again does nothing.
    /// </summary>
    bool isPlayAd;

    void Start()
    {
        // Instance is set here in Start rather than Awake, so it stays null until this object's
        // first frame; the award handlers below reach CloseDefineMask through it.
        Instance = this;
        btnClickMask.onClick.AddListener(() =>
        {
            NetWorkManager.Instance.OpMark((int)OperationState.ClickHealth);
            AudioManager.Instance.PlaySound(MusicType.Click);
            TipsPanel.Instance.OpenSmallPanel(TipsData.HealthNotEnoughTitle, TipsData.HealthNotEnoughContent,
                () =>
                {
                    // The tip can be reopened and confirmed again while an earlier request is
                    // still pending; this guard drops that click.
                    if (isPlayAd == false)
                    {
                        NetWorkManager.Instance.OpMark((int)OperationState.SeeHealth);
                        isPlayAd = true;
                        NetWorkManager.Instance.AdPlay((int)AdType.Health, (isFinish) =>
                        {
                            if (isFinish)
                            {
                                if (NetWorkManager.Instance.AdConfig.value == 1)
                                {
                                    // The four handlers are assigned with =, replacing whatever
                                    // another panel, such as SettlementPanel, left on the shared
                                    // AdAndroidCallBack, so they must be set before
                                    // IShowExpressRewardAd is called.
                                    AdAndroidCallBack.Instance.OnAdShowCallBack = () =>
                                    {
                                        isPlayAd = false;
                                    };
                                    AdAndroidCallBack.Instance.OnAdErrorCallBack = () =>
                                    {
                                        isPlayAd = false;
                                        TipsPanel.Instance.OpenSmallPanel(TipsData.Tips, "视频没准备好", null);
                                    };
                                    AdAndroidCallBack.Instance.OnAdCloseCallBack = () =>
                                    {
                                        //——————-正式版没有观看完不能点击 未观看完不能获取奖励
                                    };
                                    AdAndroidCallBack.Instance.OnAdCompleteCallBack = () =>
                                    {
                                        NetWorkManager.Instance.GetAward(AwardType.HealthAward, (health, key) =>
                                        {
                                            RewardShowPanel.Instance.ShowHealth(DataManager.Instance.HealthReward);


                                            // isPayLevel picks the health update: when true the
                                            // full HealthReward is dispatched; otherwise the
                                            // current level is entered, the flag is set, and one
                                            // less is dispatched, so a HealthReward of 5 sends 4.
                                            if (DataManager.Instance.isPayLevel)
                                            {
                                                MessageManager.Instance.Dispatch(PanelOp.RefreshHealth, DataManager.Instance.HealthReward);
                                            }
                                            else
                                            {
                                                NetWorkManager.Instance.EnterLevel(LevelSelectPanel.Instance.currentPlayLevelID, null, null);
                                                DataManager.Instance.isPayLevel = true;
                                                MessageManager.Instance.Dispatch(PanelOp.RefreshHealth, DataManager.Instance.HealthReward - 1);
                                            }
                                            Instance.CloseDefineMask();
                                        }, null);
                                    };
                                    AdAndroidCallBack.Instance.IShowExpressRewardAd();
                                }
                                else
                                {
                                    // Without the Android ad path the award is claimed right after
                                    // AdPlay succeeds, and isPlayAd is cleared on both the success
                                    // and the failure callback.
                                    NetWorkManager.Instance.GetAward(AwardType.HealthAward, (health, key) =>
                                    {
                                        isPlayAd = false;
                                        RewardShowPanel.Instance.ShowHealth(DataManager.Instance.HealthReward);
                                        if (DataManager.Instance.isPayLevel)
                                        {
                                            MessageManager.Instance.Dispatch(PanelOp.RefreshHealth, DataManager.Instance.HealthReward);
                                        }
                                        else
                                        {
                                            NetWorkManager.Instance.EnterLevel(LevelSelectPanel.Instance.currentPlayLevelID, null, null);
                                            DataManager.Instance.isPayLevel = true;
                                            MessageManager.Instance.Dispatch(PanelOp.RefreshHealth, DataManager.Instance.HealthReward - 1);
                                        }
                                        Instance.CloseDefineMask();
                                    }, () =>
                                    {
                                        isPlayAd = false;
                                    });
                                }
                            }
                            else
                            {
                                Debug.LogError("==============>请求随机码：失败");
                                isPlayAd = false;
                            }
                        });
                    }
                });
        });
    }

    public void OpenPanel()
    {
        // OpenPanel and ClosePanel show and hide rootPanel, and the define-mask pair does the same
        // for defineClick; each opener stops GameGlobalController.GamePlay and each closer
        // restarts it.
        GameGlobalController.GamePlay = false;
        rootPanel.SetActive(true);
    }

    public void ClosePanel()
    {
        GameGlobalController.GamePlay = true;
        rootPanel.SetActive(false);
    }

    public void OpenDefineMask()
    {
        GameGlobalController.GamePlay = false;
        defineClick.SetActive(true);
    }

    public void CloseDefineMask()
    {
        GameGlobalController.GamePlay = true;
        defineClick.SetActive(false);

    }
}
