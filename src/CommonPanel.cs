/*
 * Drives the in-game top bar: the player's head, name, IQ level, health and key counts, the level
 * number drawn as digit sprites, and buttons for settings, level select, login award, tips,
 * rewarded ads, redo and achievements. Start wires every button and subscribes to three
 * MessageManager events, which OnDestroy removes. The three ad flows share the isPlayAd flag; each
 * sets it before AdPlay and clears it on show, error, award result or failure. CalcTime runs for
 * the panel's lifetime, counting min and seconds down to the next health recovery.
 */
using Assets.Scripts.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommonPanel : MonoBehaviour
{
    [SerializeField] GameObject rootPanel;
    [SerializeField] Button btnSet;
    [SerializeField] Button btnLevelSelect;
    [SerializeField] Button btnAdvertisement;
    [SerializeField] Button btnLoginAward;
    [SerializeField] Text gameTitle;
    [SerializeField] GameObject preNum;
    [SerializeField] GameObject numRoot;
    [SerializeField] Sprite[] sps_Num;

    public Button btnRedo;
    public Image imgHead;
    public Text nameText;
    public Text iqLevelText;
    public Button btnUseKey;
    public Button btnAddkey;
    public Text textKey;
    public Button btnAddHealth;
    public Text textHealth;
    public Button btnAchieve;

    public GameObject goTimeRoot;
    public Text calcTimeText;

    private List<GameObject> listNums;

    public static CommonPanel Instance { get; private set; }

    /// <summary>
    /// These hold the countdown to the next health recovery. RestTimeInfo overwrites them from
    /// HealthRecoverSeconds in Start, so these initial values never show.
    /// </summary>
    public int min = 10;
    public int seconds = 0;
    /// <summary>
    /// True while an ad request is in flight. It stops the key and health buttons, and the
    /// out-of-keys prompt, from starting a second ad.
    /// </summary>
    private bool isPlayAd = false;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Hides the login award button when the logged-in user has receiveAward equal to 1.
        if(NetWorkManager.Instance.LoginUser != null && NetWorkManager.Instance.LoginUser.receiveAward == 1)
        {
            btnLoginAward.gameObject.SetActive(false);
        }

        // Created before ShowTitle is subscribed, because CreatePreNum adds every digit object to
        // this list.
        listNums = new List<GameObject>();

        MessageManager.Instance.AddListener<int, int>(LittleGame.SendShowTitle, ShowTitle);
        MessageManager.Instance.AddListener(PanelOp.RefreshHeadInfo, RefreshHeadInfo);
        MessageManager.Instance.AddListener<int>(PanelOp.RefreshKey, RefreshKey);

        // 设置按钮
        btnSet.onClick.AddListener(() =>
        {
            // Opening is skipped while panels are locked, but the click sound and the SetClick
            // mark are still sent.
            if (SetMrgPanel.Instance!= null&& GameGlobalController.CanOperationPanel)
            {
                SetMrgPanel.Instance.OpenPanel();
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
            NetWorkManager.Instance.OpMark((int)OperateType.SetClick);
        });

        btnLevelSelect.onClick.AddListener(() =>
        {
            // Follows the same pattern as the settings button: the click sound and the LevelClick
            // mark are sent even when the panel does not open.
            if (LevelSelectPanel.Instance!= null && GameGlobalController.CanOperationPanel)
            {
                LevelSelectPanel.Instance.OpenPanel();
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
            NetWorkManager.Instance.OpMark((int)OperateType.LevelClick);
        });

        // 登录领取奖励点击
        btnLoginAward.onClick.AddListener(() =>
        {
            if (GameGlobalController.CanOperationPanel)
            {
                // The returned health and key are applied only after LoginAwardPanel's callback
                // runs, and the button is hidden at that point too. The key text changes through
                // the RefreshKey event, which this panel handles itself.
                NetWorkManager.Instance.GetAward(AwardType.LoginAward, (health, key) =>
                  {
                      if (LoginAwardPanel.Instance != null)
                      {
                          LoginAwardPanel.Instance.OpenPanel(() => {
                              btnLoginAward.gameObject.SetActive(false);
                              MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, key);
                              textHealth.text = health.ToString();
                          });
                      }
                  });
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
        });

        btnUseKey.onClick.AddListener(() =>
        {
            if (GameGlobalController.CanOperationPanel)
            {
                // Tips belong to the game currently loaded, looked up by GameLoader.currentGameID.
                GameData gameData = DataManager.Instance.GetGameData(GameLoader.currentGameID);

                if (gameData != null)
                {
                    // A key is spent only when the game has tip text or a tip image. Otherwise a
                    // fixed no-tips message opens without calling UseKey.
                    if(!string.IsNullOrEmpty(gameData.Tips) || !string.IsNullOrEmpty(gameData.TipsImg))
                    {
                        NetWorkManager.Instance.UseKey((key) =>
                        {
                            // A key of -1 means no key could be spent; any other value is the new
                            // key count.
                            if (key == -1)
                            {
                                // 提示
                                TipsPanel.Instance.OpenSmallPanel("提示不足", "钥匙数量不足，观看广告，可获得1把钥匙", () =>
                                {
                                    // The prompt's confirm callback offers an ad in exchange for a
                                    // key. The flag keeps repeated confirms from starting
                                    // overlapping ads.
                                    if (!isPlayAd)
                                    {
                                        isPlayAd = true;
                                        NetWorkManager.Instance.AdPlay(2, (isFinish) =>
                                        {
                                            if (isFinish)
                                            {

                                                // With AdConfig value 1, the ad is shown through
                                                // AdAndroidCallBack and the award is requested only
                                                // from its complete callback. Any other value
                                                // requests the award right after AdPlay reports
                                                // success.
                                                if (NetWorkManager.Instance.AdConfig.value == 1)//联盟
                                                {
                                                    // The flag clears as soon as the ad is shown, not
                                                    // when it ends, so the buttons unlock during
                                                    // playback.
                                                    AdAndroidCallBack.Instance.OnAdShowCallBack = () =>
                                                    {
                                                        isPlayAd = false;
                                                    };
                                                    AdAndroidCallBack.Instance.OnAdErrorCallBack = () =>
                                                    {
                                                        isPlayAd = false;
                                                        TipsPanel.Instance.OpenSmallPanel("提示", "视频没准备好", null);
                                                    };
                                                    AdAndroidCallBack.Instance.OnAdCloseCallBack = () =>
                                                    {
                                                        // The key reward shows on complete only, once the
                                                        // award is granted.
                                                    };
                                                    // Handlers are assigned, not added, on the shared
                                                    // AdAndroidCallBack instance. They replace those of
                                                    // whichever flow ran before, so the last flow to
                                                    // start an ad owns its completion.
                                                    AdAndroidCallBack.Instance.OnAdCompleteCallBack = () =>
                                                    {
                                                        NetWorkManager.Instance.GetAward(AwardType.KeyAward, (health, _key) =>
                                                        {
                                                            RewardShowPanel.Instance.ShowKey(DataManager.Instance.KeyReward);
                                                            textHealth.text = health.ToString();
                                                            textKey.text = _key.ToString();

                                                            MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, _key);
                                                        });
                                                    };
                                                    AdAndroidCallBack.Instance.IShowExpressRewardAd();
                                                }
                                                else
                                                {
                                                    // The key count is updated twice: directly in
                                                    // textKey and through the RefreshKey event.
                                                    NetWorkManager.Instance.GetAward(AwardType.KeyAward, (health, _key) =>
                                                    {
                                                        RewardShowPanel.Instance.ShowKey(DataManager.Instance.KeyReward);
                                                        textHealth.text = health.ToString();
                                                        textKey.text = _key.ToString();

                                                        MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, _key);

                                                        // The flag is cleared on both success and failure of
                                                        // GetAward so the buttons become usable again.
                                                        isPlayAd = false;
                                                    }, () =>
                                                    {
                                                        isPlayAd = false;
                                                    });
                                                }
                                            }
                                            else
                                            {
                                                isPlayAd = false;
                                                // A failed AdPlay only logs the failure and clears
                                                // the flag, so the player can try again.
                                                Debug.LogError("==============>请求随机码：失败");
                                            }
                                        });
                                    }
                                });
                            }
                            else
                            {
                                // The text is set directly and again through the RefreshKey event;
                                // both write the same value.
                                textKey.text = key.ToString();

                                MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, key);
                                // 提示
                                if (gameData != null)
                                {
                                    // A non-empty TipsImg selects the image layout with the sprite
                                    // from DataManager; otherwise only the tip text is shown.
                                    if (!string.IsNullOrEmpty(gameData.TipsImg))
                                    {
                                        TipsPanel.Instance.OpenBigPanel("提示", gameData.Tips, TipsPanel.PanelType.type02_Image,
                                          DataManager.Instance.GetTipsSprite(gameData.TipsImg),null);
                                    }
                                    else
                                    {
                                        TipsPanel.Instance.OpenBigPanel("提示", gameData.Tips, TipsPanel.PanelType.type01_NoImage, null,null);
                                    }
                                }
                            }

                        });
                    }
                    else {
                        TipsPanel.Instance.OpenBigPanel("提示", "没有提示",TipsPanel.PanelType.type01_NoImage, null,null);
                    }
                            
                }
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
        });

        // 钥匙
        btnAddkey.onClick.AddListener(() =>
        {
            // Ignored while another ad request runs or panels are locked, though the click sound
            // still plays.
            if (GameGlobalController.CanOperationPanel&&!isPlayAd)
            {
                // Set before AdPlay so a second click during the request is rejected.
                isPlayAd = true;
                NetWorkManager.Instance.AdPlay(2, (isFinish) =>
                {
                    if (isFinish)
                    {
                        if (NetWorkManager.Instance.AdConfig.value ==1)//联盟
                        {
                            AdAndroidCallBack.Instance.OnAdShowCallBack = () =>
                            {
                                isPlayAd = false;
                            };
                            AdAndroidCallBack.Instance.OnAdErrorCallBack = () =>
                            {
                                TipsPanel.Instance.OpenSmallPanel("提示", "视频没准备好", null);
                                isPlayAd = false;
                            };
                            // Empty close handler replaces any handler set by another ad path.
                            AdAndroidCallBack.Instance.OnAdCloseCallBack = () =>
                            {
                            };
                            AdAndroidCallBack.Instance.OnAdCompleteCallBack = () =>
                            {
                                NetWorkManager.Instance.GetAward(AwardType.KeyAward, (health, key) =>
                                {
                                    RewardShowPanel.Instance.ShowKey(DataManager.Instance.KeyReward);
                                    textHealth.text = health.ToString();
                                    textKey.text = key.ToString();

                                    MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, key);
                                });
                            };
                            AdAndroidCallBack.Instance.IShowExpressRewardAd();
                           
                        }
                        else
                        {
                            // In this branch no show or error callback exists, so the flag is
                            // cleared in the award's success and failure callbacks instead.
                            NetWorkManager.Instance.GetAward(AwardType.KeyAward, (health, key) =>
                            {
                                RewardShowPanel.Instance.ShowKey(DataManager.Instance.KeyReward);
                                textHealth.text = health.ToString();
                                isPlayAd = false;
                                textKey.text = key.ToString();

                                MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, key);
                            }, () =>
                            {
                                isPlayAd = false;
                            });
                        }
                    }
                    else
                    {
                         Debug.LogError("==============>请求随机码：失败");
                         // Clearing the flag on failure keeps the button from staying locked for
                         // good.
                         isPlayAd = false;
                    }
                });
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
        });
        // 体力
        btnAddHealth.onClick.AddListener(() =>
        {
            if (GameGlobalController.CanOperationPanel && !isPlayAd)
            {
                isPlayAd = true;
                // Follows the same flow as the key button but requests HealthAward and shows a
                // health reward.
                NetWorkManager.Instance.AdPlay(4, (isFinish) =>
                {
                    if (isFinish)
                    {
                        if (NetWorkManager.Instance.AdConfig.value == 1)//联盟
                        {
                            AdAndroidCallBack.Instance.OnAdShowCallBack = () =>
                            {
                                isPlayAd = false;
                            };
                            AdAndroidCallBack.Instance.OnAdErrorCallBack = () =>
                            {
                                TipsPanel.Instance.OpenSmallPanel("提示", "视频没准备好", null);
                                isPlayAd = false;
                            };
                            AdAndroidCallBack.Instance.OnAdCloseCallBack = () =>
                            {
                            };
                            AdAndroidCallBack.Instance.OnAdCompleteCallBack = () =>
                            {
                                NetWorkManager.Instance.GetAward(AwardType.HealthAward, (health, key) =>
                                {
                                    RewardShowPanel.Instance.ShowHealth(DataManager.Instance.HealthReward);
                                    textHealth.text = health.ToString();
                                    textKey.text = key.ToString();

                                    // The event carries DataManager's HealthReward amount, while
                                    // the text shows the health total returned by the server.
                                    MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, DataManager.Instance.HealthReward);
                                    LoadMaskPanel.Instance.CloseDefineMask();

                                    // If the current level's health cost has not been taken yet,
                                    // the flag is set before calling EnterLevel. A later grant or
                                    // timer tick then sees it as paid and does not enter the level
                                    // again. The EnterLevel callback sends RefreshHealth with -1.
                                    if (!DataManager.Instance.isPayLevel)
                                    {
                                        DataManager.Instance.isPayLevel = true;
                                        NetWorkManager.Instance.EnterLevel(LevelSelectPanel.Instance.currentPlayLevelID, (_health) =>
                                        {
                                            DataManager.Instance.isPayLevel = true;
                                            MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, -1);
                                        });
                                    }
                                });
                            };
                            AdAndroidCallBack.Instance.IShowExpressRewardAd();
                        }
                        else
                        {
                            NetWorkManager.Instance.GetAward(AwardType.HealthAward, (health, key) =>
                            {
                                isPlayAd = false;
                                RewardShowPanel.Instance.ShowHealth(DataManager.Instance.HealthReward);
                                textHealth.text = health.ToString();
                                textKey.text = key.ToString();

                                MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, DataManager.Instance.HealthReward);
                                LoadMaskPanel.Instance.CloseDefineMask();

                                // Uses the same pay-once check as the AdAndroidCallBack branch
                                // above.
                                if (!DataManager.Instance.isPayLevel)
                                {
                                    DataManager.Instance.isPayLevel = true;
                                    NetWorkManager.Instance.EnterLevel(LevelSelectPanel.Instance.currentPlayLevelID, (_health) =>
                                    {
                                        DataManager.Instance.isPayLevel = true;
                                        MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, -1);
                                    });
                                }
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

            AudioManager.Instance.PlaySound(MusicType.Click);
        });

        btnRedo.onClick.AddListener(() =>
        {
            if (GameGlobalController.CanOperationPanel)
            {
                // Redo is only broadcast as an event; this panel does no redo work itself.
                MessageManager.Instance.Dispatch(LittleGame.SendRedo);
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
        });

        btnAchieve.onClick.AddListener(() =>
        {
            // The AchievementClick mark is sent even when panels are locked.
            NetWorkManager.Instance.OpMark((int)OperateType.AchievementClick);
            if (GameGlobalController.CanOperationPanel)
            {
                AchievementPanel.Instance.OpenPanel();
            }

            AudioManager.Instance.PlaySound(MusicType.Click);
        });

        // Fills the header from the logged-in user, then starts the recovery countdown from full.
        SetHeadAndHealthKey();

        RestTimeInfo();
        StartCoroutine(CalcTime());
    }

    private void RefreshKey(int t1)
    {
        textKey.text = t1.ToString();
    }

    private void RefreshHeadInfo()
    {
        NetWorkManager.Instance.RefreshHead(() =>
        {
            SetHeadAndHealthKey();
        });
    }

    public void RefreshHealth(int t1)
    {
        textHealth.text = t1.ToString();
    }

    private void ShowTitle(int levelId,int gameId)
    {
        //清空
        if (listNums != null && listNums.Count > 0)
        {
            for (int i = 0, t = listNums.Count; i < t; i++)
            {
                Destroy(listNums[i]);
            }
            listNums.Clear();
        }

        gameTitle.text = DataManager.Instance.GetLevelTitle(gameId);

        string str = levelId.ToString();
        // Each digit is used directly as an index into sps_Num, so it needs sprites for 0 to 9. A
        // single digit gets a leading zero: levelId 7 gives sprites 0 and 7, while 12 gives 1 and
        // 2, and 105 gives 1, 0 and 5.
        if (str.Length == 1)
        {
            CreatePreNum(0);
            CreatePreNum(levelId);
        }
        else
        {
            for (int i = 0,j=str.Length; i <j; i++)
            {
                CreatePreNum(int.Parse(str[i].ToString()));
            }
        }
    }

    private void CreatePreNum(int num)
    {
        // Only scale and rotation are reset here; position is not set.
        GameObject go = Instantiate(preNum);
        go.transform.SetParent(numRoot.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        go.GetComponent<Image>().sprite = sps_Num[num];
        listNums.Add(go);
    }

    private void SetHeadAndHealthKey()
    {
        NetBaseInfo.UserInfo user = NetWorkManager.Instance.LoginUser;
        // Without a logged-in user nothing changes and the previous texts stay.
        if (user != null)
        {
            nameText.text = user.titleName;
            iqLevelText.text = user.iqlevel.ToString();
            imgHead.sprite = NetWorkManager.Instance.headSp;

            textHealth.text = user.powerNumber.ToString();
            textKey.text = user.keyNumber.ToString();
        }
    }

    public void OpenPanel()
    {
        rootPanel.SetActive(true);
    }

    /// <summary>
    /// Loops for the panel's whole life and yields at least one frame per pass.
    /// </summary>
    IEnumerator CalcTime() {
        while (true)
        {

            // While the timer is off, each pass resets min and seconds, so the countdown restarts
            // from full whenever it turns on.
            if (DataManager.Instance.IsStartCalcTime)
            {
                goTimeRoot.SetActive(true);

                yield return new WaitForSeconds(1);
                // Borrows a minute when seconds reach zero: 10:00 becomes 9:59, and 9:05 becomes
                // 9:04. Minutes are not zero-padded.
                if (seconds == 0)
                {
                    min--;
                    seconds = 59;
                }
                else
                {
                    seconds--;
                }

                if (seconds < 10)
                {
                    calcTimeText.text = min + ":0" + seconds;
                }
                else
                {
                    calcTimeText.text = min + ":" + seconds;
                }

                // At 0:00 the recovery request runs to completion before the timer resets, so the
                // countdown pauses during the request.
                if (min == 0 && seconds == 0)
                {
                    yield return StartCoroutine(NetWorkManager.Instance.RecoverHealthRequest((health) =>
                    {
                        // If the level's cost is already taken, only the recovery count is
                        // broadcast. If a level is selected but unpaid, it is marked paid and
                        // entered, a tip shows and the mask closes. Otherwise the count is
                        // broadcast.
                        if (DataManager.Instance.isPayLevel)
                        {
                            DataManager.Instance.isPayLevel = true;
                            MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, DataManager.Instance.HealthRecoverCount);
                        }
                        else if (LevelSelectPanel.Instance.currentSelect != null)
                        {
                            DataManager.Instance.isPayLevel = true;
                            NetWorkManager.Instance.EnterLevel(LevelSelectPanel.Instance.currentPlayLevelID, null);
                            TipsPanel.Instance.OpenSmallPanel("提示", "当前关卡已消耗体力，请继续玩。", null);
                            LoadMaskPanel.Instance.CloseDefineMask();
                        }
                        else
                        {
                            MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, DataManager.Instance.HealthRecoverCount);
                        }
                    }));
                    RestTimeInfo();
                }
            }
            else
            {
                RestTimeInfo();
                goTimeRoot.SetActive(false);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    private void RestTimeInfo()
    {
        // Splits HealthRecoverSeconds into minutes and seconds: 605 gives min 10 and seconds 5,
        // shown as 10:05, and 59 gives 0:59.
        min = DataManager.Instance.HealthRecoverSeconds / 60;
        seconds = DataManager.Instance.HealthRecoverSeconds % 60;

        if (seconds < 10)
        {
            calcTimeText.text = min + ":0" + seconds;
        }
        else
        {
            calcTimeText.text = min + ":" + seconds;
        }
    }


    void OnDestroy()
    {
        // Removes the same three handlers that Start subscribed, with matching type arguments, so
        // MessageManager keeps no reference to a destroyed panel.
        MessageManager.Instance.RemoveListener(PanelOp.RefreshHeadInfo, RefreshHeadInfo);
        MessageManager.Instance.RemoveListener<int,int>(LittleGame.SendShowTitle, ShowTitle);
        MessageManager.Instance.RemoveListener<int>(PanelOp.RefreshKey, RefreshKey);
    }
}
