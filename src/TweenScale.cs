/*
 * A DOTween scale from zero to one over duration seconds drives the mark. Its completion runs the
 * callback, then removes the object.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 对错标记：从0放大到1，播完后回调并移除自身
/// </summary>
public class TweenScale : MonoBehaviour
{
    [SerializeField]
    private float duration = 0.5f;

    public void SetInfo(Action callBack)
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, duration).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
            // Destroy comes after the callback, so the callback can still use this object.
            Destroy(gameObject);
        });
    }
}
