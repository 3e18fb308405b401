/*
 * Makes the Image pulse forever by chaining DOTween fades: 2 s to transparent, then 2 s to opaque,
 * starting with the fade out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ControlScaleAni : MonoBehaviour
{
    void Start()
    {
        CompleteHide();
    }

    private void CompleteShow() {
        GetComponent<UnityEngine.UI.Image>().DOFade(1,2).OnComplete(CompleteHide);
    }

    private void CompleteHide() {
        GetComponent<UnityEngine.UI.Image>().DOFade(0, 2).OnComplete(CompleteShow);
    }
}
