// Stand-in for the Android bridge (AndroidJavaClass, AndroidJavaObject) and, behind it, the
// rewarded-video ad plugin. Not a rebuild of any ad network: Call("LoadExpressRewardAd") loads an
// ad a frame later and sends OnAdLoad; Call("ShowExpressRewardAd") with an ad loaded sends OnAdShow,
// OnAdVideoComplete and OnAdClose, one a frame; with none loaded it sends OnAdError. Messages go by
// method name, with a string, to the active GameObject named "AdAndroidCallBack", as the plugin's
// UnitySendMessage does.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Host setting: whether the ad network has an ad to serve.</summary>
        public static bool AdFill = true;
        static bool loaded;

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();

        public void Call(string methodName)
        {
            if (methodName == "LoadExpressRewardAd")
            {
                Later(() =>
                {
                    if (!AdFill) return;
                    loaded = true;
                    Send("OnAdLoad", "loaded");
                });
            }
            else if (methodName == "ShowExpressRewardAd")
            {
                if (!loaded)
                {
                    Later(() => Send("OnAdError", "no ad loaded"));
                    return;
                }
                loaded = false;
                Later(() =>
                {
                    Send("OnAdShow", "show");
                    Later(() =>
                    {
                        Send("OnAdVideoComplete", "complete");
                        Later(() => Send("OnAdClose", "close"));
                    });
                });
            }
        }

        static void Later(System.Action a) => Engine.nextFrame.Add(a);

        static void Send(string method, string message)
        {
            GameObject go = GameObject.Find("AdAndroidCallBack");
            if (go != null) go.SendMessage(method, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass() { }
        public AndroidJavaClass(string className) { }
    }
}
