/*
 * Drop target that wins when goText is dropped on it during play. The text snaps to targetPoint
 * and moves first among its siblings so it draws behind them. It also stops receiving raycasts so
 * it cannot be picked up again, and other dropped objects are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 数字累计计算相加到100
/// </summary>
public class LittleGame_33 : MonoBehaviour,IDropHandler {
    public GameObject targetPoint;
    public GameObject goText;
   
    public void OnDrop(PointerEventData eventData) {
        if (eventData.pointerDrag==goText && GameGlobalController.GamePlay) {
            goText.transform.SetAsFirstSibling();
            goText.transform.position = targetPoint.transform.position;
            goText.GetComponent<Image>().raycastTarget = false;
            JudgePanel.Instance.ShowJudge(true, delegate {
                SettlementPanel.Instance.OpenPanel();
            });
        }
    }

    void Start() {

    }
}
