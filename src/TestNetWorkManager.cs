/*
 * Declares Person, a plain record of id and name strings, and TipsData, constant titles and
 * messages passed to TipsPanel dialogs, for example by LoadMaskPanel.
 */
using UnityEngine;
using UnityEngine.Networking;
public class Person
{
    public string id;
    public string name;
}

public class TipsData
{
    public const string HealthNotEnoughTitle = "体力不足";
    public const string TipsKeyNotEnoughTitle = "提示不足";
    public const string TipsKeyNotEnoughContent = "钥匙数量不足，观看广告，可获得1把钥匙";
    public const string HealthNotEnoughContent = "观看视频，获得5体力";
    public const string Tips = "提示";
    public const string EnterLevelError = "关卡未开启，无法进入。";

}
