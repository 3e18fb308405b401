/*
 * Editor helper: a context-menu command assigns the chosen font to every Text under this object,
 * inactive ones included, then logs success.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolsList : MonoBehaviour
{
    public Font font;

    [ContextMenu("修改字体")]
    public void ChangeFont()
    {
        Text[] texts = transform.GetComponentsInChildren<Text>(true);

        foreach (var item in texts)
        {
            item.font = font;
        }
        Debug.Log("修改成功");
    }

    public void GetAllTransType()
    {
        RectTransform[] rects = GetComponentsInChildren<RectTransform>();

        Transform trans = transform;
    }
}
