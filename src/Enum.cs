/// <summary>
/// 配置表相关
/// </summary>
public enum ConfigType
{
    /// <summary>
    /// Values are 0 to 6, one per config entry; IOS_AD and ANDROID_AD keep the same explicit
    /// numbering style as the others.
    /// </summary>
    LoginAwardTipsKey = 0, //首次登陆获取Key的值
    RewardTipskey = 1,
    RewardHealth = 2,   //体力奖励一次奖励
    HealthUpperLimit = 3, //体力上限
    HealthRecover = 4, //体力恢复一次时间
    IOS_AD =5, //IOS的广告ID
    ANDROID_AD=6,//安卓的广告ID

}

//声音表相关
public enum MusicType
{
    /// <summary>
    /// Click is 0, and each following member counts up by one, so MuteBgMusic is 5.
    /// </summary>
    Click = 0,
    Correct ,
    Wrong,
    Win,
    MuteSound,
    MuteBgMusic,
}
/// <summary>
/// UI界面表现相关
/// </summary>
public enum PanelOp
{
    PanelShow = 0, //界面显示不显示
    RefreshKey,
    RefreshHealth,
    SelectLevel,
    SetEndWord,
    OpenLevel,
    RefreshHeadInfo,
    AniEndLoginAward
}

/// <summary>
/// 小游戏相关
/// </summary>
public enum LittleGame
{
    DropUI = 0,
    SendTips,
    SelectItem,
    SendNum,
    SendThreeTimesClick,
    SendMoveUI,
    SendColliderHit,
    SendRemoveColliderHit,
    SendCandleFired,
    SendClickItemName,
    SendPressHoleTime,
    SendHitItem,
    SendOpenLevel,
    SendOpenDefaultGame,
    SendShowTitle,
    SendErase,
    SendPassLevel,
    SendRabbitMove,
    SendCarMove,
    SendTreeMove,
    SendPress,
    SendResetInfo,
    SendCalcTimeFinish,
    SendDragItem,
    SendDestroyItem,
    SendClickTime,
    SendImgID,
    SendLevelReset,
    SendCanClick,
    SendRandomID,
    SendHitEnter,
    SendRedo,
    SendZoom,
    SendCanDrag,
}

/// <summary>
/// KeyAward (2) and HealthAward (4) have the same numbers as AdType.Key and AdType.Health.
/// LevelElement passes 4 to AdPlay and then asks for AwardType.HealthAward.
/// </summary>
public enum AwardType
{
    LoginAward = 1,
    KeyAward = 2,
    HealthAward = 4,
}
/// <summary>
/// 关卡状态
/// </summary>
public enum LevelType
{
    /// <summary>
    /// Despite its name, this state marks a level that cannot be entered yet. It is the default
    /// (0). LevelSelectPanel gives it to every level above the player's level, and LevelElement
    /// refuses clicks on it.
    /// </summary>
    Unlock,
    Completed,
    UnComplete,
}

/// <summary>
/// 关卡控制相关
/// </summary>
public enum GameControlEnum
{
    LoadLevel = 0,
    InitLevelPanel,
}

/// <summary>
/// 看广告的奖励类型
/// </summary>
public enum AdType
{
    Key = 2,
    Health = 4,
}

/// <summary>
/// 体力不足时的打点
/// </summary>
public enum OperationState
{
    /// <summary>
    /// These numbers are the ones LevelElement passes to NetWorkManager.OpMark: 1 when entering a
    /// level fails, and 2 inside the action that offers a video.
    /// </summary>
    ClickHealth = 1,
    SeeHealth = 2,
}
