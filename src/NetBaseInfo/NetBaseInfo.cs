/*
 * Holds the server endpoint paths and the response shapes the client exchanges with them. Every
 * path is a const built by joining one base address with a route, so changing the base moves all
 * endpoints together. The response classes are marked Serializable and have public fields only.
 * Most of them repeat a string code and a msg, and each adds a data field whose type depends on
 * the call. Field names must match the response keys exactly to be filled in, so renaming a field
 * breaks reading that key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace NetBaseInfo
{
    /// <summary>
    /// The class has only const members, which are fixed at compile time and shared without needing
    /// an instance.
    /// </summary>
    [Serializable]
    public class NetData
    {
        public const string url = "http://api.puzzlegame.example";
        //登录
        public const string LoginUrl = url + "/api/player/login";

        //登录领取奖励
        public const string AwardUrl = url + "/api/player/receive/award";

        //使用钥匙
        public const string UsekeyUrl = url + "/api/player/key";

        //关卡集合
        public const string GameLevel = url + "/api/player/game/level";
        //开始一个小游戏（但就是玩开门消耗)
        public const string StartGame = url + "/api/player/start";

        //完成玩法
        public const string LevelPass = url + "/api/player/record";

        //个人成就
        public const string PersonalAchieve = url + "/api/player/achieve";

        //详情页面刷新体力值
        public const string HealthRecover = url + "/api/player/receive/power";

        //获取用户音效配置和体力恢复
        public const string GetGameConfig = url + "/api/player/base";

        //心跳包
        public const string HeartBeat = url + "/api/player/heart/beat";

        //广告播放
        public const string AdPlay = url + "/api/player/advert/record";

        //运营打点
        public const string OpMark = url + "/api/player/operation/record";
    }
    /// <summary>
    /// The envelope alone, for replies that carry no data.
    /// </summary>
    [Serializable]
    public class BaseInfo
    {
        public string code;
        public string msg;
    }
    /// <summary>
    /// Login reply; data carries the player's profile.
    /// </summary>
    [Serializable]
    public class NetInfo
    {
        public string code;
        public string msg;
        public UserInfo data;
    }

    [Serializable]
    public class UserInfo
    {
        public int id;
        public string associatedDeviceCode;
        public int level;
        public string headUrl;
        public int channelType;
        public double percent;//iq转换10分制数值
        public int keyNumber;
        public int powerNumber;
        public string titleName;
        public string createTime;
        public string updateTime;
        public string lastLoginTime;
        public int receiveAward;
        public int iqlevel;
        public string code;
    }

    /// <summary>
    /// Here data is a plain integer rather than an object.
    /// </summary>
    [Serializable]
    public class KeyInfo
    {
        public string code;
        public string msg;
        public int data;
    }

    [Serializable]
    public class AchieveTotalInfo
    {
        public string code;
        public string msg;
        public AchieveInfo data;
    }

    /// <summary>
    /// Achievement reply data. iqList holds one entry per level.
    /// </summary>
    [Serializable]
    public class AchieveInfo
    {
        public int id;
        public string titleName;
        public string headUrl;
        public double percent; //iq
        public int level;
        public List<AchieveLData> iqList;
        public int iqlevel;//最小的13阶iq等级
        public int iqvalue;//跟上一个阶级之间的差值。

    }

    [Serializable]
    public class AchieveLData
    {
        public int id;
        public int gameLevel;
        public string headUrl;
        public string titleUrl;
        public string name;
        public int status; //0：为开通  1：未开通  2：过关
        public int iqlevel;
    }

    /// <summary>
    /// One configuration row. The meaning of value depends on which entry it is.
    /// </summary>
    [Serializable]
    public class GameConfig
    {
        public int id;
        public int type;
        public string name;
        public int powerValue;//体力值
        public int value;
        public string explain;//描述
    }

    /// <summary>
    /// The config list arrives as an array under data.
    /// </summary>
    [Serializable]
    public class GameConfigNetData
    {
        public string code;
        public string msg;
        public List<GameConfig> data;
    }

    [Serializable]
    public class HeartBeatData
    {
        public string code;
        public string msg;
    }

    /// <summary>
    /// Ad record reply, where data is a string.
    /// </summary>
    [Serializable]
    public class AdPlayData
    {
        public string code;
        public string msg;
        public string data;
    }
}
