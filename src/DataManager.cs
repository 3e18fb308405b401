/*
 * Holds the player's current level, health and tip-key count, seeded in Awake from
 * NetWorkManager's logged-in user and server configs. It loads level definitions from an XML
 * TextAsset, sorts them by level and indexes them by GameID for lookups. After startup, health and
 * keys change only through MessageManager messages. The component also turns on the gyroscope and
 * keeps the screen awake, restoring the gyro state on destroy. Awake needs MessageManager.Instance
 * to exist, and it needs either NetWorkManager.Instance or WrongPanel.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DataManager : MonoBehaviour
{
    public static DataManager Instance
    {
        get;
        private set;
    }

    public TextAsset tAsset;

    [SerializeField] private List<GameData> listGameDatas;

    public List<Sprite> tipsSprite;

    private Dictionary<int, GameData> dicGameDatas ;

    /// <summary>
    /// 当前进行的关卡
    /// </summary>
    private int levelID = 88;

    public int LevelID
    {
        get
        {
            return levelID;
        }
        set
        {
            levelID = value;
        }
    }

    /// <summary>
    /// 总关卡数量
    /// </summary>
    public int TotalLevelCount
    {
        get { return dicGameDatas.Count; }
    }

    /// <summary>
    /// 当前体力
    /// </summary>
    private int health ;
    /// <summary>
    /// Read-only from outside; its value changes only through RefreshHealth.
    /// </summary>
    public int Health
    {
        get
        {
            return health;
        }
    }

    /// <summary>
    /// 体力奖励的数量
    /// </summary>
    private int healthReward ;
    public int HealthReward
    {
        get
        {
            return healthReward;
        }
    }

    private int keyTips ;

    /// <summary>
    /// Read-only from outside; its value changes only through RefreshKey.
    /// </summary>
    public int KeyTips
    {
        get
        {
            return keyTips;
        }
    }

    private int keyReward ;

    public int KeyReward
    {
        get
        {
            return keyReward;
        }
    }

    [SerializeField] private int healthMax = 5;
    private int healthRecoverCount ;

    public int HealthMax
    {
        get { return healthMax; }
    }

    public int HealthRecoverCount
    {
        get
        {
            return healthRecoverCount;
        }
    }

    /// <summary>
    /// 默认恢复的时间
    /// </summary>
    [SerializeField] private int healthRecoverSeconds = 600;

    public int HealthRecoverSeconds
    {
        get { return healthRecoverSeconds; }

    }

    /// <summary>
    /// 当体力小于最大值时开始计时
    /// </summary>
    public bool IsStartCalcTime
    {
        // Example: health 3 with a max of 5 gives true; health 5 or more gives false.
        get { return health < healthMax; }
    }

    public bool isPayLevel;
    private bool gyroFlag;
    private void Awake ( )
    {
        Instance = this;
        if ( NetWorkManager.Instance != null )
        {
            if ( NetWorkManager.Instance.LoginUser != null )
            {
                // The stored level is treated as the last one cleared. Example: a stored level of
                // 7 gives levelID 8, and 0 gives 1.
                if ( NetWorkManager.Instance.LoginUser.level == 0 )
                {
                    levelID = 1;
                }
                else
                {
                    levelID = NetWorkManager.Instance.LoginUser.level + 1;
                }
                // Without a logged-in user, health and keys stay 0 and levelID keeps its initial
                // value.
                health = NetWorkManager.Instance.LoginUser.powerNumber;
                keyTips = NetWorkManager.Instance.LoginUser.keyNumber;
            }
            if ( NetWorkManager.Instance.GameConfigs != null )
            {
                // Config results are used without null checks, so a missing config entry throws
                // here.
                NetBaseInfo.GameConfig config = NetWorkManager.Instance.GetGameConfig( ConfigType.HealthUpperLimit );
                healthMax = config.powerValue;

                NetBaseInfo.GameConfig healthConfig = NetWorkManager.Instance.GetGameConfig( ConfigType.HealthRecover );
                int so = 600;
                // If the config name is not a number, the recovery time stays at 600.
                if ( !int.TryParse( healthConfig.name, out so ) )
                {
                    so = 600;
                    Debug.Log( "获取体力回复时间转换失败" );
                }
                healthRecoverSeconds = so;

                NetBaseInfo.GameConfig healthConfig1 = NetWorkManager.Instance.GetGameConfig( ConfigType.RewardHealth );
                healthReward = healthConfig1.powerValue;

                NetBaseInfo.GameConfig keyConfig = NetWorkManager.Instance.GetGameConfig( ConfigType.RewardTipskey );
                // The key reward is read from value, while the health settings use powerValue.
                keyReward = keyConfig.value;

                NetBaseInfo.GameConfig healthConfig2 = NetWorkManager.Instance.GetGameConfig( ConfigType.HealthRecover );
                healthRecoverCount = healthConfig2.powerValue;
            }
        }
        else
        {
            // Without a NetWorkManager, every default is kept and an error panel opens instead.
            WrongPanel.Instance.OpenPanel();
        }
        MessageManager.Instance.AddListener<int>( PanelOp.RefreshKey, RefreshKey );
        MessageManager.Instance.AddListener<int>( PanelOp.RefreshHealth, RefreshHealth );

        // InitData runs last; TotalLevelCount, GetGameData and GetLevelTitle rely on the
        // dictionary it builds.
        InitData();
    }

    private void RefreshKey(int t1)
    {
        // Key messages carry the new total, which replaces the count.
        keyTips = t1;
    }

    private void RefreshHealth(int t1)
    {
        // Health messages carry a delta, and only the lower bound is clamped. Example: health 2
        // with -3 gives 0; with +4 it gives 6 even when healthMax is 5.
        health += t1;

        if ( health < 0 )
        {
            health = 0;
        }
        if ( CommonPanel.Instance != null )
        {
            CommonPanel.Instance.RefreshHealth( health );
        }
    }

    void Start ( )
    {
        // The previous gyro state is stored so OnDestroy can put it back.
        gyroFlag = Input.gyro.enabled;
        if ( !gyroFlag )
        {
            Input.gyro.enabled = true;
        }
        // Stops the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void InitData ( )
    {
        listGameDatas = XmlOperation.GetDatas<GameData>( tAsset, ( t , xle ) =>
        {
            // int.Parse throws FormatException when GameID or level is missing or not an integer.
            t.GameID = int.Parse( xle.GetAttribute( "GameID" ) );
            t.level = int.Parse( xle.GetAttribute( "level" ) );
            t.Title = xle.GetAttribute( "Title" );
            t.Tips = xle.GetAttribute( "Tips" );
            t.EndWords = xle.GetAttribute( "EndWords" );
            t.PreGameName = xle.GetAttribute( "PreGameName" );
            t.TipsImg = xle.GetAttribute( "TipsImg" );
        } );

       
        // Sorting before the dictionary is built keeps listGameDatas, and so GetGameDatasList, in
        // level order.
        ClearList();
        dicGameDatas = new Dictionary<int, GameData>();
        for ( int i = 0 ; i < listGameDatas.Count ; i++ )
        {
            // A repeated GameID makes Dictionary.Add throw ArgumentException.
            dicGameDatas.Add( listGameDatas[i].GameID , listGameDatas[i] );
        }
    }

    public string GetLevelTitle(int gameId)
    {
        if (dicGameDatas.ContainsKey(gameId))
        {
            return dicGameDatas[gameId].Title;
        }
        return string.Empty;
    }

    public List<GameData> GetGameDatasList ( )
    {
        List<GameData> newList = new List<GameData>();
        for ( int i = 0 ; i < listGameDatas.Count ; i++ )
        {
            // Each entry passes through ToolBox.DeepCopy, and the result keeps the sorted level
            // order.
            newList.Add( ToolBox.DeepCopy<GameData>( listGameDatas[i] ) );
        }
        return newList;
    }

    /// <summary>
    /// 根据第几方关卡返回该关卡对应的数据
    /// </summary>
    public GameData GetGameData ( int gameID )
    {
        if ( dicGameDatas.ContainsKey( gameID ) )
        {
            return dicGameDatas[gameID];
        }
        return null;
    }

    public Sprite GetTipsSprite(string spName)
    {
        if (tipsSprite != null)
        {
            // A linear search where the first sprite with a matching name wins; it returns null
            // when the list is unset or nothing matches.
            for (int i = 0; i < tipsSprite.Count; i++)
            {
                if (tipsSprite[i].name == spName)
                {
                    return tipsSprite[i];
                }
            }
        }
        return null;
    }

    private void ClearList ( )
    {
        // Bubble sort by ascending level. It swaps only on strictly greater, so equal levels keep
        // their XML order. Example: levels 3,1,2 become 1,3,2 on the first pass and 1,2,3 on the
        // second.
        for ( int i = 0 ; i < listGameDatas.Count ; i++ )
        {
            for ( int j = 0 ; j < listGameDatas.Count - 1 - i ; j++ )
            {
                if ( listGameDatas[j].level > listGameDatas[j + 1].level )
                {
                    GameData temp = listGameDatas[j + 1];
                    listGameDatas[j + 1] = listGameDatas[j];
                    listGameDatas[j] = temp;
                }
            }
        }
    }

    private void OnDestroy ( )
    {
        Input.gyro.enabled = gyroFlag;
        MessageManager.Instance.RemoveListener<int>( PanelOp.RefreshKey, RefreshKey );
        MessageManager.Instance.RemoveListener<int>( PanelOp.RefreshHealth , RefreshHealth );
    }
}

[Serializable]
public class GameData
{
    public int GameID;

    public int level;

    public string Title;

    public string Tips;

    public string EndWords;

    public string PreGameName;

    public string TipsImg;
}

[Serializable]
public class LevelData
{
    public int levelID;

    public string title;

    public string tips;

    public string endWords;

}
