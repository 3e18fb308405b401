/*
 * A single tile in the level-select grid. It shows a level's state and its number, and it turns a
 * click into a server request to enter the level. The state setter swaps which child roots are
 * shown and which icon is used. SetInfo gives the tile its level number, game ID and state, then
 * builds the digit images. When EnterLevel succeeds, the tile sends messages that open the
 * minigame and hide the panel. When it fails, a mask and a video offer appear, and the level is
 * still loaded behind them. The health reward then triggers a second EnterLevel call, guarded by
 * the shared DataManager.isPayLevel flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelElement : MonoBehaviour, IPointerClickHandler
{
    public int levelID;
    public int gameID;

    public Image img_Icon;
    public GameObject root_Complete;
    public GameObject root_UnlockAndUnComplete;
    public GameObject root_Num;
    public GameObject preNum;

    [SerializeField]
    private Sprite sp_UnLock;
    [SerializeField]
    private Sprite sp_Uncomplete;
    [SerializeField]
    private LevelType isComplete = LevelType.Unlock;

    /// <summary>
    /// Completed shows only root_Complete. Any other state shows root_UnlockAndUnComplete and picks
    /// its icon sprite. All these references must be assigned before the first set, or setting the
    /// state throws.
    /// </summary>
    public LevelType IsComplete
    {
        get { return isComplete; }
        set
        {
            isComplete = value;
            if (value == LevelType.Completed)
            {
                root_Complete.SetActive(true);
                root_UnlockAndUnComplete.SetActive(false);
            }
            else
            {
                root_Complete.SetActive(false);
                root_UnlockAndUnComplete.SetActive(true);
                if (value == LevelType.UnComplete)
                {
                    img_Icon.sprite = sp_Uncomplete;
                }
                else if (value == LevelType.Unlock)
                {
                    img_Icon.sprite = sp_UnLock;
                }
            }
        }
    }

    /// <summary>
    /// The IDs are stored before the state and digits are set, because OnPointerClick and LoadLevel
    /// read levelID and gameID later.
    /// </summary>
    public void SetInfo(int _levelId, int _gameID, LevelType ltype)
    {
        levelID = _levelId;
        gameID = _gameID;
        IsComplete = ltype;

        SetNum(_levelId);
    }

    /// <summary>
    /// A one-digit level number is padded with the zero sprite, so 7 shows as sp_Nums[0] then
    /// sp_Nums[7] ("07"). A longer number is split into characters, so 12 shows as sp_Nums[1] then
    /// sp_Nums[2]. This means sp_Nums must hold the ten digit sprites indexed 0 to 9.
    /// </summary>
    private void SetNum(int _levelId)
    {
        string str = _levelId.ToString();
        if (str.Length == 1)
        {
            var go1 = CreateNum();
            go1.GetComponent<Image>().sprite = sp_Nums[0];
            var go2 = CreateNum();      
            go2.GetComponent<Image>().sprite = sp_Nums[_levelId];
        }
        else
        {
            for (int i = 0, max = str.Length; i < max; i++)
            {
                GameObject go = CreateNum();
                int n = int.Parse(str[i].ToString());
                go.GetComponent<Image>().sprite = sp_Nums[n];
            }
        }
    }

    /// <summary>
    /// Each copy is parented under root_Num with its local transform reset, so the parent's layout
    /// decides where it goes. The order of creation sets the left-to-right digit order.
    /// </summary>
    private GameObject CreateNum()
    {
        GameObject go = GameObject.Instantiate(preNum);
        go.transform.SetParent(root_Num.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;

        return go;
    }



    /// <summary>
    /// Indexed directly by digit value in SetNum.
    /// </summary>
    public Sprite[] sp_Nums;

    public Sprite sp_CurrentLevel;
    public Sprite sp_NormalLevel;
    public Image img_Complete;
    /// <summary>
    /// Only the frame sprite on img_Complete changes. LevelSelectPanel turns the old tile off
    /// before turning the new one on.
    /// </summary>
    public void SetCurrentSelect(bool isSelect)
    {
        if (isSelect)
        {
            img_Complete.sprite = sp_CurrentLevel;
        }
        else
        {
            img_Complete.sprite = sp_NormalLevel;
        }
    }

    /// <summary>
    /// Set while a rewarded video is being requested, so a second confirm does not start another
    /// one. Each way the ad can end clears it: not finished, shown, error, or reward failure.
    /// </summary>
    bool isPlayAd = false;
    /// <summary>
    /// LevelSelectPanel also calls this with null eventData to open a level from code. That works
    /// because eventData is never read. A level still in the Unlock state only gets a tip. Any
    /// other state asks the server to enter the level.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsComplete != LevelType.Unlock)
        {
            Debug.Log("OnPointerClick");
            NetWorkManager.Instance.EnterLevel(levelID, (health) =>
            {
                // Records that this entry was paid for, so the reward handlers below do not send a
                // second EnterLevel.
                DataManager.Instance.isPayLevel = true;
                var gameData = DataManager.Instance.GetGameData(gameID);
                MessageManager.Instance.Dispatch<int>(LittleGame.SendOpenLevel, gameID);
                MessageManager.Instance.Dispatch<bool>(PanelOp.PanelShow, false);
                // Unlike the failure path further down, which sends 0, this path sends -1 with
                // RefreshHealth.
                MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, -1);
                MessageManager.Instance.Dispatch<string>(PanelOp.SetEndWord, gameData.EndWords);
                CommonPanel.Instance.OpenPanel();
                AudioManager.Instance.PlaySound(MusicType.Click);
            }, () =>
            {

                // Failure path. The flag is cleared so the reward handler knows it still has to
                // pay for this entry. The mask stays open until a health reward arrives.
                DataManager.Instance.isPayLevel = false;
                LoadMaskPanel.Instance.OpenDefineMask();
                NetWorkManager.Instance.OpMark(1);
                // The action given to the tips panel starts the video flow and reports OpMark(2).
                TipsPanel.Instance.OpenSmallPanel("体力不足", "观看视频，获得5体力", () =>
                {
                    NetWorkManager.Instance.OpMark(2);
                    if (!isPlayAd)
                    {
                        isPlayAd = true;
                        // Ad type 4 corresponds to AdType.Health. When isFinish is false, the flag
                        // is cleared and nothing else happens.
                        NetWorkManager.Instance.AdPlay(4, (isFinish) =>
                        {
                            if (isFinish)
                            {
                                // When the ad config value is 1, the video is shown through
                                // AdAndroidCallBack. All four callbacks are assigned before
                                // IShowExpressRewardAd is called, so they are in place when the ad
                                // reports back. Any other value claims the health award straight
                                // away.
                                if (NetWorkManager.Instance.AdConfig.value == 1)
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
                                    // After the video completes, the health award is fetched and
                                    // shown, and the mask is closed. If the entry is still unpaid,
                                    // isPayLevel is set before EnterLevel is called again, so a
                                    // repeated completion does not start a second entry.
                                    AdAndroidCallBack.Instance.OnAdCompleteCallBack = () =>
                                    {

                                        NetWorkManager.Instance.GetAward(AwardType.HealthAward,(health,key)=> {
                                            RewardShowPanel.Instance.ShowHealth(DataManager.Instance.HealthReward);
                                            MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, DataManager.Instance.HealthReward);
                                            LoadMaskPanel.Instance.CloseDefineMask();

                                            if (!DataManager.Instance.isPayLevel)
                                            {
                                                DataManager.Instance.isPayLevel = true;
                                                NetWorkManager.Instance.EnterLevel(levelID, (_health) =>
                                                {
                                                    DataManager.Instance.isPayLevel = true;
                                                    MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, -1);

                                                }, null);
                                            }
                                        },null);                                    
                                    };
                                    AdAndroidCallBack.Instance.IShowExpressRewardAd();
                                }
                                else
                                {
                                    // Same reward flow without the Android ad callbacks. Here
                                    // isPlayAd is cleared on both the award's success and its
                                    // failure.
                                    NetWorkManager.Instance.GetAward(AwardType.HealthAward, (health,key) =>
                                    {
                                        isPlayAd = false;
                                        RewardShowPanel.Instance.ShowHealth(DataManager.Instance.HealthReward);
                                        MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, DataManager.Instance.HealthReward);
                                        LoadMaskPanel.Instance.CloseDefineMask();

                                        if(!DataManager.Instance.isPayLevel)
                                        {
                                            DataManager.Instance.isPayLevel = true;
                                            NetWorkManager.Instance.EnterLevel(levelID, (_health) =>
                                            {
                                                DataManager.Instance.isPayLevel = true;
                                                MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, -1);
                                            }, null);
                                        }
                                    }, ()=> {
                                        isPlayAd = false;
                                    });
                                }
                            }
                            else
                            {
                                isPlayAd = false;
                            }
                        });
                    }
                });

                // Right after the offer is shown, the level is opened anyway with a RefreshHealth
                // of 0. The game therefore loads under the mask while the player decides on the
                // video.
                if (IsComplete != LevelType.Unlock)
                {
                    var gameData = DataManager.Instance.GetGameData(gameID);
                    MessageManager.Instance.Dispatch<int>(LittleGame.SendOpenLevel, gameID);
                    MessageManager.Instance.Dispatch<bool>(PanelOp.PanelShow, false);
                    MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, 0);
                    MessageManager.Instance.Dispatch<string>(PanelOp.SetEndWord, gameData.EndWords);
                    CommonPanel.Instance.OpenPanel();
                }
                AudioManager.Instance.PlaySound(MusicType.Click);

            });
        }
        else
        {
            TipsPanel.Instance.OpenSmallPanel("提示", "关卡未开启，无法进入。", null);
        }
    }


    /// <summary>
    /// Opens the level without any server call. SendOpenLastLevel uses it with the default -1, so
    /// no RefreshHealth message is sent. Any other value sends RefreshHealth -1.
    /// </summary>
    public void LoadLevel(int health = -1)
    {
        var gameData = DataManager.Instance.GetGameData(gameID);
        MessageManager.Instance.Dispatch<int>(LittleGame.SendOpenLevel, gameID);
        MessageManager.Instance.Dispatch<bool>(PanelOp.PanelShow, false);
        if (health != -1)
        {
            MessageManager.Instance.Dispatch<int>(PanelOp.RefreshHealth, -1);
        }
        MessageManager.Instance.Dispatch<string>(PanelOp.SetEndWord, gameData.EndWords);
        CommonPanel.Instance.OpenPanel();
        AudioManager.Instance.PlaySound(MusicType.Click);

        // With zero health, the mask is placed over the freshly loaded level.
        if(DataManager.Instance.Health == 0 )
        {
            LoadMaskPanel.Instance.OpenDefineMask();
        }
    }

}
