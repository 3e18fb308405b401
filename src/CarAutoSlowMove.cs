/*
 * Moves this object along its local up axis at speed units per second while play is active, and
 * reports itself in a hit message on every trigger contact. A reset message stops it, and 0.3 s
 * later returns it to its start position and lets it move again. An erase message carrying tagetID
 * stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarAutoSlowMove : MonoBehaviour {

    [SerializeField]
    private float speed=10;

    private Vector3 startPos;
    private bool canMove=true;
    void Start() {
        startPos = transform.localPosition;
        MessageManager.Instance.AddListener(LittleGame.SendResetInfo, RestInfo);
        MessageManager.Instance.AddListener<int>(LittleGame.SendErase, Erase);
    }

    public int tagetID;
    private void Erase(int t1) {
        if (t1 == tagetID) {
            canMove = false;
        }
    }

    private void RestInfo() {
        StartCoroutine(CutTime());
    }

    // Update is called once per frame
    void Update() {
        if (canMove && GameGlobalController.GamePlay) {
            transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
        }
    }
    IEnumerator CutTime() {
        canMove = false;
        yield return new WaitForSeconds(0.3f);
        this.transform.localPosition = startPos;
        // This also restarts an object that an erase had stopped.
        canMove = true;
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        MessageManager.Instance.Dispatch<GameObject>(LittleGame.SendHitItem, gameObject);
    }
    void OnDestroy() {
        MessageManager.Instance.RemoveListener(LittleGame.SendResetInfo, RestInfo);
        MessageManager.Instance.RemoveListener<int>(LittleGame.SendErase, Erase);
    }
}
