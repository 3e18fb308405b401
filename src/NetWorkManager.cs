/*
 * Holds the logged-in player and the server settings for the whole game, and runs each HTTP call
 * to the game server as a coroutine. Login must run first. It stores the player, downloads the
 * avatar, starts the config fetch and the heartbeat, and preloads achievement images into two
 * static sprite caches. Most other requests read loginUser for playerId and the device code, and
 * open the error panel when no player is stored. Two codes chain requests: EnterLevel stores a
 * code that Record sends back, and AdPlay stores a code that GetAward sends once and then clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;


/// <summary>
/// Awake sets Instance and keeps the object across scene loads, so other scripts reach it as
/// NetWorkManager.Instance. If a second copy awakes, Instance points to the newer one.
/// </summary>
public class NetWorkManager : MonoBehaviour
{
    public static NetWorkManager Instance { get; private set; }

    /// <summary>
    /// Current player record. It is null until Login succeeds and is replaced wholesale by the
    /// Login and Record responses.
    /// </summary>
    NetBaseInfo.UserInfo loginUser;
    /// <summary>
    /// COPY防篡改
    /// </summary>
    public NetBaseInfo.UserInfo LoginUser
    {
        // Each read returns a fresh deep copy, so callers cannot change the stored record. The
        // result is null when loginUser is null or when the copy fails, and each read costs a full
        // serialize and deserialize round trip.
        get { return loginUser.DeepCopy(); }
    }

    /// <summary>
    /// Raw config list from the last successful config response. It is serialized so it shows in
    /// the Inspector.
    /// </summary>
    [SerializeField]
    List<NetBaseInfo.GameConfig> gameConfigs;
    /// <summary>
    /// COPY防篡改
    /// </summary>
    public List<NetBaseInfo.GameConfig> GameConfigs
    {
        // Returns a deep copy, like LoginUser, so edits to the returned list never reach the
        // stored configs.
        get { return gameConfigs.DeepCopy(); }
    }

    /// <summary>
    /// Config entries indexed by ConfigType. Only GetGameConfigRequest fills it, from each entry's
    /// numeric type field.
    /// </summary>
    Dictionary<ConfigType, NetBaseInfo.GameConfig> dicConfig;

    /// <summary>
    /// Achievement avatar sprites keyed by their download URL. The dictionary is static and
    /// recreated in Awake, and it is filled asynchronously after login, so a lookup can miss until
    /// that download finishes.
    /// </summary>
    public static Dictionary<string, Sprite> dic_sps_heads;

    /// <summary>
    /// Achievement title sprites keyed by their download URL. They are filled the same way as
    /// dic_sps_heads, and a lookup can also miss until the download finishes.
    /// </summary>
    public static Dictionary<string, Sprite> dic_sps_IQTitle;

    /// <summary>
    /// 下载的大头照
    /// </summary>
    public Sprite headSp;

    /// <summary>
    /// currentEnterCode comes from the level-start response and is sent with Record. adverCode
    /// comes from the ad-record response, is sent once with GetAward, and is then cleared.
    /// </summary>
    [SerializeField]
    string currentEnterCode, adverCode;
    /// <summary>
    /// Set from the ANDROID_AD entry once configs load. Before that it is null, and AdConfig then
    /// returns null.
    /// </summary>
    NetBaseInfo.GameConfig adConfig;

    /// <summary>
    /// 看的广告配置
    /// </summary>
    public NetBaseInfo.GameConfig AdConfig
    {
        get { return adConfig.DeepCopy(); }
    }

    /// <summary>
    /// Builds fresh caches. Because the static sprite dictionaries are reassigned here, an Awake on
    /// another copy would drop every sprite cached so far.
    /// </summary>
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        dicConfig = new Dictionary<ConfigType, NetBaseInfo.GameConfig>();
        dic_sps_heads = new Dictionary<string, Sprite>();
        dic_sps_IQTitle = new Dictionary<string, Sprite>();
    }

    /// <summary>
    /// 获取游戏配置
    /// </summary>
    /// <param name="type">配置类型</param>
    /// <returns></returns>
    public NetBaseInfo.GameConfig GetGameConfig(ConfigType type)
    {
        // Returns the stored entry itself, not a copy as GameConfigs does, so changes made by a
        // caller show up in every later lookup. The result is null before configs load, or for a
        // type the server did not send.
        if (dicConfig.ContainsKey(type))
        {
            return dicConfig[type];
        }
        return null;
    }

    /// <summary>
    /// Busy flag, set here and cleared only at the end of UseKeyRequest. While it is true, further
    /// UseKey calls do nothing and their callbacks are never invoked. The other isRequest flags
    /// below work the same way for their own requests.
    /// </summary>
    bool isRequestUseKey;
    /// <summary>
    /// 获取钥匙使用数量接口
    /// </summary>
    public void UseKey(Action<int> callBack)
    {
        if (!isRequestUseKey)
        {
            isRequestUseKey = true;
            // The callback receives the key count on success, or -1 when the server refuses.
            StartCoroutine(UseKeyRequest(callBack));
        }
    }

    bool isRequestUseHealth;
    /// <summary>
    /// 获取体力使用数量
    /// </summary>
    public void UseHealth(Action<int> callBack)
    {
        if (!isRequestUseHealth)
        {
            isRequestUseHealth = true;
            // The callback receives the powerNumber from the server's reply.
            StartCoroutine(UseHealthRequest(callBack));
        }
    }

    bool isRequestGetAward;
    /// <summary>
    /// 获取奖励信息
    /// </summary>
    /// <param name="aType"></param>
    /// <param name="callBack"></param>
    public void GetAward(AwardType aType, Action<int, int> callBack, Action callBackWrong = null)
    {
        // Sends whatever adverCode holds, so a successful AdPlay must come first for the award
        // request to carry an ad code.
        if (!isRequestGetAward)
        {
            isRequestGetAward = true;
            StartCoroutine(GetAwardRequest(aType, callBack, callBackWrong));
        }
    }

    bool isRequestRecord;
    /// <summary>
    /// 记录进度
    /// </summary>
    /// <param name="level"></param>
    /// <param name="callBack"></param>
    public void Record(int level, Action<NetBaseInfo.UserInfo> callBack)
    {
        if (!isRequestRecord)
        {
            isRequestRecord = true;
            // Sends currentEnterCode, so this pairs with the most recent successful EnterLevel.
            StartCoroutine(RecoredRequest(level, callBack));
        }
    }

    bool isRequestGetAchievement;
    /// <summary>
    /// 获取成就
    /// </summary>
    /// <param name="callBack"></param>
    public void GetAchievement(Action<NetBaseInfo.AchieveInfo> callBack)
    {
        if (!isRequestGetAchievement)
        {
            isRequestGetAchievement = true;
            StartCoroutine(GetAchievementRequest(callBack));
        }
    }

    bool isRequestEnterLevel;
    /// <summary>
    /// 进入跨关
    /// </summary>
    /// <param name="level"></param>
    public void EnterLevel(int level, Action<int> callBack, Action wrongCallBack = null)
    {
        if (!isRequestEnterLevel)
        {
            // On success the callback receives powerNumber. On a server refusal wrongCallBack
            // runs, and on a network error neither runs.
            isRequestEnterLevel = true;
            StartCoroutine(EnterLevelRequest(level, callBack, wrongCallBack));
        }
    }

    /// <summary>
    /// isOpenHeartBeat keeps a second heartbeat loop from starting while one is running.
    /// </summary>
    bool isRequestRecoverHealth, isOpenHeartBeat;
    /// <summary>
    /// 请求体力恢复
    /// </summary>
    public void RecoverHealth(Action<int> callBack)
    {
        if (!isRequestRecoverHealth)
        {
            isRequestRecoverHealth = true;
            StartCoroutine(RecoverHealthRequest(callBack));
        }
    }

    /// <summary>
    /// 开启心跳
    /// </summary>
    public void OpenHeartBeat()
    {
        if (!isOpenHeartBeat)
        {
            isOpenHeartBeat = true;
            StartCoroutine(HeartBeat());
        }
    }

    bool isRequestRefreshHead;
    /// <summary>
    /// 刷新头像请求
    /// </summary>
    public void RefreshHead(Action callback)
    {
        if (!isRequestRefreshHead)
        {
            isRequestRefreshHead = true;
            StartCoroutine(RefreshHeadRequest(callback));
        }
    }

    /// <summary>
    /// 获取配置
    /// </summary>
    /// <param name="callBack"></param>
    void GetNetGameConfig(Action callBack)
    {
        // Has no busy flag, so each call starts a new fetch.
        StartCoroutine(GetGameConfigRequest(callBack));
    }

    /// <summary>
    /// 登录
    /// </summary>
    public void LoginRequest(Action configCallBack)
    {
        // Has no guard, so each call runs the whole login sequence again, including another config
        // fetch and another achievement preload.
        StartCoroutine(Login(configCallBack));
    }

    /// <summary>
    /// 记录游戏操作
    /// </summary>
    /// <param name="optype"></param>
    public void OpMark(int optype)
    {
        // Sends the request and moves on: there is no busy flag and no callback, and failures are
        // only logged.
        StartCoroutine(OpMarkRequest(optype));
    }

    bool isPlayAd;
    /// <summary>
    /// 看广告
    /// </summary>
    /// <param name="rewardType"></param>
    /// <param name="callback"></param>
    public void AdPlay(int rewardType, Action<bool> callback = null)
    {
        if (!isPlayAd)
        {
            isPlayAd = true;
            // The callback receives true when the server records the ad view, and false when it
            // refuses.
            StartCoroutine(AdPlayRequest(rewardType, callback));
        }
    }

    #region 网络请求

    /// <summary>
    /// 获取游戏配置
    /// </summary>
    /// <returns></returns>
    IEnumerator GetGameConfigRequest(Action callBack)
    {
        // Needs the device code from login. Without a player it shows the error panel and never
        // calls callBack.
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/base", form);
            yield return request.SendWebRequest();

            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    // Parses the body twice. It reads it first as BaseInfo for code and msg, and
                    // again as the payload type only when code is "0". Every request below repeats
                    // this pattern.
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.GameConfigNetData json = JsonMapper.ToObject<NetBaseInfo.GameConfigNetData>(request.downloadHandler.text);
                        gameConfigs = json.data;

                        // Maps numeric types to ConfigType: 1 login-award key tips, 2 reward key
                        // tips, 4 reward health, 5 health upper limit, 6 health recover, 7 iOS ad,
                        // 8 Android ad. Any other type stays only in gameConfigs. Add rejects a
                        // key already present, and dicConfig is never cleared, so a type seen
                        // twice throws and ends the coroutine before callBack runs.
                        for (int i = 0; i < gameConfigs.Count; i++)
                        {
                            if (gameConfigs[i].type == 1)
                            {
                                dicConfig.Add(ConfigType.LoginAwardTipsKey, gameConfigs[i]);
                            }
                            else if (gameConfigs[i].type == 2)
                            {
                                dicConfig.Add(ConfigType.RewardTipskey, gameConfigs[i]);
                            }
                            else if (gameConfigs[i].type == 4)
                            {
                                dicConfig.Add(ConfigType.RewardHealth, gameConfigs[i]);
                            }
                            else if (gameConfigs[i].type == 5)
                            {
                                dicConfig.Add(ConfigType.HealthUpperLimit, gameConfigs[i]);
                            }
                            else if (gameConfigs[i].type == 6)
                            {
                                dicConfig.Add(ConfigType.HealthRecover, gameConfigs[i]);
                            }
                            else if (gameConfigs[i].type == 7)
                            {
                                dicConfig.Add(ConfigType.IOS_AD, gameConfigs[i]);
                            }
                            else if (gameConfigs[i].type == 8)
                            {
                                dicConfig.Add(ConfigType.ANDROID_AD, gameConfigs[i]);
                            }
                        }

                        // Needs a type 8 entry in the response. If none came, the indexer throws
                        // KeyNotFoundException and callBack is not called.
                        adConfig = dicConfig[ConfigType.ANDROID_AD];

                        // The configCallBack passed to Login runs here, and only after a full
                        // success.
                        callBack?.Invoke();
                    }
                    else
                    {
                        // A server refusal shows the server's msg in the tips panel. A transport
                        // error shows the generic error panel instead.
                        TipsPanel.Instance.OpenSmallPanel("提示", baseJson.msg, null);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
    }

    /// <summary>
    /// 请求恢复体力
    /// </summary>
    public IEnumerator RecoverHealthRequest(Action<int> callBack)
    {
        // Public, so it can also be started directly. The busy flag is still reset at the end
        // either way.
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
            form.AddField("playerId", loginUser.id);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/receive/power", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.NetInfo json = JsonMapper.ToObject<NetBaseInfo.NetInfo>(request.downloadHandler.text);
                        callBack?.Invoke(json.data.powerNumber);
                    }
                    else
                    {
                        TipsPanel.Instance.OpenSmallPanel("提示", baseJson.msg, null);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        // Reached after every handled outcome. An exception thrown while parsing would end the
        // coroutine before this line and leave the flag set, so RecoverHealth would then ignore
        // calls.
        isRequestRecoverHealth = false;
    }

    /// <summary>
    /// 请求记录
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    IEnumerator RecoredRequest(int level, Action<NetBaseInfo.UserInfo> callBack)
    {
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("playerId", loginUser.id);
            form.AddField("level", level);
            // The code from the last successful EnterLevelRequest.
            form.AddField("code", currentEnterCode);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/record", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.NetInfo json = JsonMapper.ToObject<NetBaseInfo.NetInfo>(request.downloadHandler.text);
                        // The response replaces the stored player, so LoginUser afterwards
                        // reflects the recorded progress. callBack receives the stored instance
                        // itself, not a copy.
                        loginUser = json.data;
                        callBack?.Invoke(loginUser);
                    }
                    else
                    {
                        TipsPanel.Instance.OpenSmallPanel("提示", baseJson.msg, null);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        isRequestRecord = false;
    }

    /// <summary>
    /// 获取成就请求
    /// </summary>
    /// <param name="callBack"></param>
    /// <returns></returns>
    IEnumerator GetAchievementRequest(Action<NetBaseInfo.AchieveInfo> callBack)
    {
        // The mask panel is used only when its instance exists. It is closed at the end after each
        // handled outcome.
        if (LoadMaskPanel.Instance) LoadMaskPanel.Instance.OpenPanel();
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
            form.AddField("playerId", loginUser.id);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/achieve", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.AchieveTotalInfo json = JsonMapper.ToObject<NetBaseInfo.AchieveTotalInfo>(request.downloadHandler.text);
                        // Hands the achievement data straight to the caller. Nothing is stored
                        // here.
                        callBack?.Invoke(json.data);
                    }
                    else
                    {
                        TipsPanel.Instance.OpenSmallPanel("提示", baseJson.msg, null);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        isRequestGetAchievement = false;
        if (LoadMaskPanel.Instance) LoadMaskPanel.Instance.ClosePanel();
    }

    /// <summary>
    /// 请求进入跨关
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="enterLevel"></param>
    /// <returns></returns>
    IEnumerator EnterLevelRequest(int enterLevel, Action<int> callBack, Action wrongCallBack)
    {
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("playerId", loginUser.id);
            form.AddField("level", enterLevel);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/start", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.NetInfo json = JsonMapper.ToObject<NetBaseInfo.NetInfo>(request.downloadHandler.text);
                        // Kept for RecoredRequest, which must send this code back.
                        currentEnterCode = json.data.code;
                        callBack?.Invoke(json.data.powerNumber);
                    }
                    else
                    {
                        TipsPanel.Instance.OpenSmallPanel("提示", baseJson.msg, null);
                        // Runs only for a server refusal, not for a network error or a missing
                        // player.
                        wrongCallBack?.Invoke();
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        isRequestEnterLevel = false;
    }

    /// <summary>
    /// 使用体力请求
    /// </summary>
    IEnumerator UseHealthRequest(Action<int> callBack)
    {
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("playerId", loginUser.id);
            // Posts playerId alone to the level-start endpoint, with no level, and returns
            // powerNumber from the reply.
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/start", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.NetInfo json = JsonMapper.ToObject<NetBaseInfo.NetInfo>(request.downloadHandler.text);
                        callBack?.Invoke(json.data.powerNumber);
                    }
                    else
                    {
                        TipsPanel.Instance.OpenSmallPanel("提示", baseJson.msg, null);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        isRequestUseHealth = false;
    }

    /// <summary>
    /// 使用钥匙请求
    /// </summary>
    IEnumerator UseKeyRequest(Action<int> callBack)
    {
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
            form.AddField("playerId", loginUser.id);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/key", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                // Also requires a non-empty body. An empty body is handled like a network error.
                if (string.IsNullOrEmpty(request.error) && !string.IsNullOrEmpty(request.downloadHandler.text))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.KeyInfo json = JsonMapper.ToObject<NetBaseInfo.KeyInfo>(request.downloadHandler.text);
                        callBack?.Invoke(json.data);
                    }
                    else
                    {
                        // -1 tells the caller the server refused. Unlike the other requests, no
                        // tips panel is shown here.
                        callBack?.Invoke(-1);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        isRequestUseKey = false;
    }

    /// <summary>
    /// 奖励请求
    /// </summary>
    /// <param name="aType"></param>
    /// <param name="callBack"></param>
    IEnumerator GetAwardRequest(AwardType aType, Action<int, int> callBack, Action callBackWrong)
    {
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
            form.AddField("playerId", loginUser.id);
            form.AddField("type", (int)aType);
            form.AddField("code", adverCode);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/receive/award", form);
            yield return request.SendWebRequest();
            // Cleared as soon as the response arrives, whatever the outcome, so each ad code is
            // sent at most once. A later award needs a new AdPlay.
            adverCode = "";
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.NetInfo json = JsonMapper.ToObject<NetBaseInfo.NetInfo>(request.downloadHandler.text);
                        // The first argument is the new power count and the second the new key
                        // count.
                        callBack?.Invoke(json.data.powerNumber, json.data.keyNumber);

                    }
                    else
                    {
                        // callBackWrong is handed to the tips panel rather than invoked here.
                        TipsPanel.Instance.OpenSmallPanel("提示", baseJson.msg, callBackWrong);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        isRequestGetAward = false;
    }

    /// <summary>
    /// 心跳
    /// </summary>
    /// <returns></returns>
    IEnumerator HeartBeat()
    {
        // Reads a deep copy through LoginUser, so the form holds the values from the moment the
        // loop starts. A null user throws on the next line, so this must run after login.
        NetBaseInfo.UserInfo user = NetWorkManager.Instance.LoginUser;
        WWWForm form = new WWWForm();
        form.AddField("associatedDeviceCode", user.associatedDeviceCode);
        form.AddField("playerId", user.id);
        // The same form is reused for every beat. After each post the loop waits 60 seconds,
        // whatever the result, and failures are ignored.
        while (user != null)
        {
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/heart/beat", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.HeartBeatData json = JsonMapper.ToObject<NetBaseInfo.HeartBeatData>(request.downloadHandler.text);
                    }
                }
            }
            yield return new WaitForSeconds(60);
        }
        isOpenHeartBeat = false;
    }

    /// <summary>
    /// 登录请求
    /// </summary>
    IEnumerator Login(Action configCallBack)
    {
        WWWForm form = new WWWForm();
        GetDeviceID();
        form.AddField("associatedDeviceCode", GetDeviceID());

        form.AddField("channelType", 7);
        UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/login", form);

        yield return request.SendWebRequest();

        if (request.isDone)
        {
            // Unlike the other requests, this also checks isHttpError, so an HTTP error status
            // opens the error panel.
            if (request.isHttpError || !string.IsNullOrEmpty(request.error))
            {
                WrongPanel.Instance.OpenPanel();
            }
            else
            {
                NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                Debug.Log(request.downloadHandler.text);

                if (baseJson.code == "0")
                {
                    NetBaseInfo.NetInfo json = JsonMapper.ToObject<NetBaseInfo.NetInfo>(request.downloadHandler.text);
                    // Stored before anything else, because the coroutines started below read
                    // loginUser right away.
                    loginUser = json.data;

                    //下载个人头像
                    UnityWebRequest wwwHeadSp = UnityWebRequestTexture.GetTexture(loginUser.headUrl);
                    // A failed avatar download is ignored, and headSp keeps its previous value.
                    yield return wwwHeadSp.SendWebRequest();
                    if (wwwHeadSp.isDone && string.IsNullOrEmpty(wwwHeadSp.error))
                    {
                        Texture2D tex = DownloadHandlerTexture.GetContent(wwwHeadSp);
                        if (tex)
                        {
                            // The sprite covers the whole texture, with its pivot at the
                            // bottom-left corner (Vector2.zero).
                            headSp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                        }
                    }

                    // Starts the config fetch as a separate coroutine and carries on without
                    // waiting, so configCallBack may run before or after the achievement steps
                    // below.
                    GetNetGameConfig(configCallBack);

                    // Starts only after loginUser is set, because HeartBeat reads it immediately.
                    OpenHeartBeat();

                    WWWForm achiForm = new WWWForm();
                    achiForm.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
                    achiForm.AddField("playerId", loginUser.id);

                    // Same endpoint as GetAchievementRequest, but used here only to preload
                    // images. The data is not otherwise kept, and failures show nothing.
                    UnityWebRequest achiWww = UnityWebRequest.Post("http://game-api.example/api/player/achieve", achiForm);
                    yield return achiWww.SendWebRequest();
                    if (achiWww.isDone)
                    {
                        if (string.IsNullOrEmpty(achiWww.error))
                        {
                            NetBaseInfo.BaseInfo d = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(achiWww.downloadHandler.text);
                            if (d.code == "0")
                            {
                                NetBaseInfo.AchieveTotalInfo achieveJson = JsonMapper.ToObject<NetBaseInfo.AchieveTotalInfo>(achiWww.downloadHandler.text);
                                //成就
                                List<NetBaseInfo.AchieveLData> lD = achieveJson.data.iqList;

                                for (int i = 0; i < lD.Count; i++)
                                {
                                    string temp_headUrl = lD[i].headUrl;
                                    string temp_titleUrl = lD[i].titleUrl;

                                    // Each image loads in its own coroutine. The callback gets the
                                    // URL back so the sprite is stored under that key, and a later
                                    // load of the same URL overwrites the entry.
                                    StartCoroutine(LoadImg(temp_headUrl, (Sprite sp, string url) =>
                                    {
                                        NetWorkManager.dic_sps_heads[url] = sp;
                                    }));
                                    StartCoroutine(LoadImg(temp_titleUrl, (Sprite sp, string url) =>
                                    {
                                        NetWorkManager.dic_sps_IQTitle[url] = sp;
                                    }));
                                }
                            }
                        }
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
        }
    }

    /// <summary>
    /// 刷新头像
    /// </summary>
    IEnumerator RefreshHeadRequest(Action callBack)
    {
        if (loginUser != null)
        {
            UnityWebRequest wwwHeadSp = UnityWebRequestTexture.GetTexture(loginUser.headUrl);
            yield return wwwHeadSp.SendWebRequest();
            if (wwwHeadSp.isDone && string.IsNullOrEmpty(wwwHeadSp.error))
            {
                Texture2D tex = DownloadHandlerTexture.GetContent(wwwHeadSp);
                if (tex)
                {
                    // The old sprite and its texture are destroyed only once a new texture is in
                    // hand. This keeps repeated refreshes from piling up textures, and a failed
                    // refresh keeps the old avatar.
                    if (headSp)
                    {
                        Destroy(headSp.texture);
                        Destroy(headSp);
                    }
                    headSp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                }
            }
        }
        // Runs after every handled outcome, including no player or a failed download, so callers
        // cannot tell success from failure.
        callBack?.Invoke();
        isRequestRefreshHead = false;
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callBack"></param>
    /// <returns></returns>
    IEnumerator LoadImg(string url, Action<Sprite, string> callBack)
    {
        // Failures are only logged. callBack is not called, so the cache simply has no entry for
        // that URL.
        UnityWebRequest _www = UnityWebRequestTexture.GetTexture(url);
        yield return _www.SendWebRequest();

        if (_www.isDone)
        {
            if (string.IsNullOrEmpty(_www.error))
            {
                Texture2D tex = DownloadHandlerTexture.GetContent(_www);
                if (tex)
                {
                    Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                    callBack?.Invoke(sp, url);
                }
                else
                {
                    Debug.Log("图片下载失败： " + url);
                }

            }
            else
            {
                Debug.Log("图片下载失败： " + url);
            }
        }
    }

    /// <summary>
    /// 广告请求
    /// </summary>
    /// <returns></returns>
    IEnumerator AdPlayRequest(int rewardType, Action<bool> callback)
    {
        if (loginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
            form.AddField("playerId", loginUser.id);
            form.AddField("type", rewardType);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/advert/record", form);
            yield return request.SendWebRequest();
            if (request.isDone)
            {
                if (string.IsNullOrEmpty(request.error))
                {
                    NetBaseInfo.BaseInfo baseJson = JsonMapper.ToObject<NetBaseInfo.BaseInfo>(request.downloadHandler.text);
                    if (baseJson.code == "0")
                    {
                        NetBaseInfo.AdPlayData json = JsonMapper.ToObject<NetBaseInfo.AdPlayData>(request.downloadHandler.text);
                        // Stored for the next GetAwardRequest, which sends it and clears it.
                        adverCode = json.data;
                        callback?.Invoke(true);
                    }
                    else
                    {
                        // Reports a server refusal as false. Transport errors open the error panel
                        // and never call callback.
                        callback?.Invoke(false);
                    }
                }
                else
                {
                    WrongPanel.Instance.OpenPanel();
                }
            }
            else
            {
                WrongPanel.Instance.OpenPanel();
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
        isPlayAd = false;
    }

    /// <summary>
    /// 游戏操作记录
    /// </summary>
    /// <returns></returns>
    IEnumerator OpMarkRequest(int optype)
    {
        // Tests for a player through LoginUser, which makes a full deep copy just for this null
        // check. The fields below then read loginUser directly.
        if (LoginUser != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("associatedDeviceCode", loginUser.associatedDeviceCode);
            form.AddField("playerId", loginUser.id);
            form.AddField("type", optype);
            UnityWebRequest request = UnityWebRequest.Post("http://game-api.example/api/player/operation/record", form);
            yield return request.SendWebRequest();

            if (request.isDone)
            {
                // A completed request with an error is only logged, with no error panel.
                if (!string.IsNullOrEmpty(request.error))
                {
                    Debug.LogError("请求失败OpMarkRequest");
                }
            }
            else
            {
                WrongPanel.Instance.OpenPanel();
            }
        }
        else
        {
            WrongPanel.Instance.OpenPanel();
        }
    }
    #endregion

    /// <summary>
    /// 获取设备码
    /// </summary>
    string GetDeviceID()
    {
        // Unity's per-device identifier, sent as associatedDeviceCode at login. Later requests
        // send the associatedDeviceCode stored in loginUser.
        return SystemInfo.deviceUniqueIdentifier;
    }
}
