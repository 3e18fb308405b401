/*
 * Waits one frame, logs in, then stores the ad config. StartLoadScene preloads a reward ad when
 * the config value is 1, fades the image in over two seconds and out over one, then loads scene
 * index 1.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour
{
    public Image img_Loading;
    public NetBaseInfo.GameConfig config;
    IEnumerator Start() {
        yield return new WaitForEndOfFrame();
        NetWorkManager.Instance.LoginRequest(() =>
        {
            config = NetWorkManager.Instance.AdConfig;
            StartLoadScene();
        });
    }

    public void StartLoadScene()
    {
        if (config.value == 1)//联盟
        {
            AdAndroidCallBack.Instance.ILoadExpressRewardAd();
        }
        img_Loading.DOFade(1, 2).OnComplete(() => {
            img_Loading.DOFade(0, 1).OnComplete(() =>
            {
                SceneManager.LoadSceneAsync(1);
            });
        });
    }
}
