using UnityEngine;

/// <summary>
/// Sits on the gift box's animator; the end event of its open clip calls AniEnd.
/// </summary>
public class LoginAwardAniEnd : MonoBehaviour
{
    public void AniEnd()
    {
        MessageManager.Instance.Dispatch(PanelOp.AniEndLoginAward);
    }
}
