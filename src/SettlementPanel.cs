/*
 * End-of-level screen. OpenPanel reports the pass, plays the win sound, text animation and
 * particles, and records the level through NetWorkManager. Its buttons move to the next level,
 * redo the current one, or watch an ad for a key. The key ad follows the same two paths as the
 * health ad in LoadMaskPanel, guarded by isPlayAd. The end text is set by a SetEndWord message.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettlementPanel : MonoBehaviour
{
    [SerializeField]
    GameObject rootPanel;
    [SerializeField]
    Button btnNextLevel;
    [SerializeField]
    Animator textAni;
    [SerializeField]
    ParticleSystem ps;

    [SerializeField]
    Text content;

    public Button btnRest;
    public Button btnGetkey;

    public static SettlementPanel Instance { get; private set; }
    private void Awake()
    {
        // Particles are stopped at load so they play only once OpenPanel starts them.
        ps.Stop();
        Instance = this;
    }
    private void Start()
    {
        btnNextLevel.onClick.AddListener(() =>
        {
            rootPanel.SetActive(false);
            // On the last level, where the current ID equals TotalLevelCount, a tip replaces
            // OpenLevel and the handler returns before the click sound.
            if (LevelSelectPanel.Instance.currentPlayLevelID == DataManager.Instance.TotalLevelCount)
            {
                textAni.Play("idle", 0, 0f);
                ps.Stop();
                TipsPanel.Instance.OpenSmallPanel(TipsData.Tips, "关卡已全部完成！",null);
                return;
            }

            MessageManager.Instance.Dispatch(PanelOp.OpenLevel);
            textAni.Play("idle", 0, 0f);
            ps.Stop();
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
       

        MessageManager.Instance.AddListener<string>(PanelOp.SetEndWord, SetEndWord);

        btnRest.onClick.AddListener(()=> 
        {
            rootPanel.SetActive(false);
            MessageManager.Instance.Dispatch(LittleGame.SendRedo);
        });

       
        // The click sound plays on every press, even when an earlier ad request is still pending
        // and this one is dropped.
        btnGetkey.onClick.AddListener(() =>
        {
            if (isPlayAd == false)
            {
                isPlayAd = true;
                NetWorkManager.Instance.AdPlay((int)AdType.Key, (isFinish) =>
                       {
                           if (isFinish)
                           {
                               // As in LoadMaskPanel, the shared AdAndroidCallBack handlers are
                               // replaced before the ad is shown; isPlayAd is cleared when the ad
                               // shows or errors.
                               if (NetWorkManager.Instance.AdConfig.value == 1)
                               {
                                   AdAndroidCallBack.Instance.OnAdShowCallBack = () =>
                                   {
                                       isPlayAd = false;
                                   };
                                   AdAndroidCallBack.Instance.OnAdErrorCallBack = () =>
                                   {
                                       TipsPanel.Instance.OpenSmallPanel(TipsData.Tips, "视频没准备好", null);
                                       isPlayAd = false;
                                   };
                                     // Closing the video shows nothing; the key popup comes with the
                                     // award granted on completion.
                                     AdAndroidCallBack.Instance.OnAdCloseCallBack = () =>
                                     {
                                     };
                                   AdAndroidCallBack.Instance.OnAdCompleteCallBack = () =>
                                   {
                                       NetWorkManager.Instance.GetAward(AwardType.KeyAward, (health, key) =>
                                       {
                                           // The popup shows DataManager.KeyReward while
                                           // RefreshKey carries the key value returned by the
                                           // award call.
                                           RewardShowPanel.Instance.ShowKey(DataManager.Instance.KeyReward);
                                           MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, key);
                                       }, null);
                                   };
                                   AdAndroidCallBack.Instance.IShowExpressRewardAd();
                               }
                               else
                               {
                                   NetWorkManager.Instance.GetAward(AwardType.KeyAward, (health, key) =>
                                   {
                                       isPlayAd = false;
                                       RewardShowPanel.Instance.ShowKey(DataManager.Instance.KeyReward);
                                       MessageManager.Instance.Dispatch<int>(PanelOp.RefreshKey, key);
                                   },
                                   () =>
                                   {
                                       isPlayAd = false;
                                   }
                                   );
                               }
                           }
                           else
                           {
                               isPlayAd = false;
                           }
                       });

            }
            AudioManager.Instance.PlaySound(MusicType.Click);
        });
    }
    private void SetEndWord(string t1)
    {
        content.text = t1;
    }

    /// <summary>
    /// Pending-ad guard for btnGetkey; set when AdPlay is called and cleared on request failure, ad
    /// show, ad error or a direct award reply.
    /// </summary>
    bool isPlayAd;
    public void OpenPanel()
    {
        MessageManager.Instance.Dispatch(LittleGame.SendPassLevel, LevelSelectPanel.Instance.currentPlayLevelID);

        rootPanel.SetActive(true);
        AudioManager.Instance.PlaySound(MusicType.Win);
        // Both the text animation and the particle system restart from the beginning; Play(true)
        // also plays child particle systems.
        textAni.Play("gongxini", 0, 0f);
        ps.Play(true);

        // The head info is refreshed only after the server answers the record call; the screen is
        // already shown by then.
        NetWorkManager.Instance.Record(LevelSelectPanel.Instance.currentPlayLevelID, (info) =>
        {
            MessageManager.Instance.Dispatch(PanelOp.RefreshHeadInfo);
        });
    }

    private void OnDestroy()
    {
        MessageManager.Instance.RemoveListener<string>(PanelOp.SetEndWord, SetEndWord);
    }
}
