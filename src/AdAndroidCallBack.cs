/*
 * Bridges the game to reward-ad methods on the current Android activity. Awake gets the activity
 * through UnityPlayer, the two I-methods call Java methods on it by name, and each On-method runs
 * the matching C# Action and then logs its message string. Callers must assign the Action fields
 * before showing an ad, because a close or an error wipes all five. Each set of handlers therefore
 * serves one ad. A completed or failed ad immediately requests the next load.
 */
using UnityEngine;
using System;

public class AdAndroidCallBack : MonoBehaviour
{
    public static AdAndroidCallBack Instance
    {
        get;
        private set;
    }

    public Action OnAdShowCallBack;
    public Action OnAdCloseCallBack;
    public Action OnAdLoadCallBack;
    public Action OnAdCompleteCallBack;
    public Action OnAdErrorCallBack;

    private AndroidJavaClass jc;
    private AndroidJavaObject jo;

    private void Awake ( )
    {
        Instance = this;
        // Awake must run before ILoadExpressRewardAd or IShowExpressRewardAd, since jo stays null
        // until then.
        jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
        jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
    }

    /// <summary>
    /// 加载广告
    /// </summary>
    public void ILoadExpressRewardAd ( )
    {
        jo.Call( "LoadExpressRewardAd" );
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    public void IShowExpressRewardAd ( )
    {
        jo.Call( "ShowExpressRewardAd" );
    }

    /// <summary>
    /// 广告打开的时候执行调用此方法
    /// </summary>
    /// <param name="message">广告Json数据包</param>
    public void OnAdShow ( string message )
    {
        if ( OnAdShowCallBack != null )
        {
            OnAdShowCallBack.Invoke();
        }
        Debug.Log( "OnAdShow回调信息 == > ：  " + message );
    }

    /// <summary>
    /// 广告播放完成的时候调用此方法
    /// </summary>
    public void OnAdVideoComplete ( string message )
    {
        // The next load is requested before the completion handler runs, so a fresh ad is already
        // loading when game code reacts.
        ILoadExpressRewardAd();
        if ( OnAdCompleteCallBack != null )
        {
            OnAdCompleteCallBack.Invoke();
        }
        Debug.Log( "OnAdVideoComplete回调信息 == > ：  " + message );
    }

    /// <summary>
    /// 广告关闭的时候执行的方法
    /// </summary>
    public void OnAdClose ( string message )
    {
        if ( OnAdCloseCallBack != null )
        {
            OnAdCloseCallBack.Invoke();
        }

        // The handler is invoked before the clear, so it still fires once for the ad that closed.
        ClearAllCallBack();
        Debug.Log( "OnAdClose回调信息 == > ：  " + message );
    }

    /// <summary>
    /// 广告完成之后所执行的方法
    /// </summary>
    public void OnAdLoad ( string message )
    {
        if ( OnAdLoadCallBack != null )
        {
            OnAdLoadCallBack.Invoke();
        }
        Debug.Log( "广告加载了，消息： " + message );
    }

    public void OnAdError ( string error )
    {
        if ( OnAdErrorCallBack != null )
        {
            OnAdErrorCallBack.Invoke();
        }

        // The clear comes before the reload, so handlers set for the failed ad do not fire on the
        // reload's OnAdLoad.
        ClearAllCallBack();
        ILoadExpressRewardAd();
        Debug.LogError( "有一个错误：  " + error );
    }

    private void ClearAllCallBack()
    {
        OnAdShowCallBack = null;
        OnAdCloseCallBack = null;
        OnAdLoadCallBack = null;
        OnAdCompleteCallBack = null;
        OnAdErrorCallBack = null;
    }
}
