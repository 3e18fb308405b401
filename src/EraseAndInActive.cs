using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class EraseAndInActive : MonoBehaviour, IDragHandler {
    public int targetId;
    /// <summary>
    /// The collider is disabled at once so the hidden item cannot trigger hits while fading, and
    /// later drag steps start no second fade; the erase message goes out only after the 0.3 s fade ends.
    /// </summary>
    public void OnDrag(PointerEventData eventData) {
        if (GameGlobalController.GamePlay && GetComponent<BoxCollider2D>().enabled) {
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.3f).OnComplete(() => {
                MessageManager.Instance.Dispatch<int>(LittleGame.SendErase, targetId);
            });
        }
    }
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
