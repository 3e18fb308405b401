/*
 * Shows a number as digit sprites and merges numbers by drag and drop. Each instance starts with a
 * random value drawn as one child image. When another NumShow is dropped on it, that value is
 * added, the dropped object is destroyed, a destroy message is broadcast, and the display is
 * rebuilt digit by digit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NumShow : MonoBehaviour,IDropHandler {
    public Sprite[] sps_Num;
    public int count;
    private List<GameObject> numGos;
    void Start() {
        numGos = new List<GameObject>();
        // Integer Random.Range excludes the upper bound, so the start value is 1 to 8; sps_Num is
        // indexed by digit value.
        count = Random.Range(1,9);
        GameObject go = new GameObject(count.ToString());
        Image img=go.AddComponent<Image>();
        img.sprite = sps_Num[count];
        numGos.Add(go);
        
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        img.SetNativeSize();
        img.raycastTarget = false;
    }

    public void OnDrop(PointerEventData eventData) {
        // Dropping a tile onto itself is ignored, so it can never add its own value or destroy
        // itself.
        if (eventData.pointerDrag!=gameObject) {
            NumShow item = eventData.pointerDrag.GetComponent<NumShow>();
            if (item!=null) {
                count += item.count;
                Destroy(item.gameObject);

                MessageManager.Instance.Dispatch(LittleGame.SendDestroyItem);
                ShowImg();
            }
        }
    }

    private void ShowImg() {
        // The loop's local count hides the field only inside this for statement; the ToString call
        // below reads the field again.
        for (int i = 0,count= numGos.Count; i < count; i++) {
            Destroy(numGos[i]);
        }
        numGos.Clear();
        // Example: 7 merged with 5 gives 12, producing child images named "1" and "2" with sprites
        // sps_Num[1] and sps_Num[2].
        char[] test = count.ToString().ToCharArray();
        for (int i = 0,count2=test.Length; i < count2; i++) {
            GameObject go = new GameObject(test[i].ToString());
            Image img = go.AddComponent<Image>();
            img.sprite = sps_Num[int.Parse(test[i].ToString())];
            numGos.Add(go);
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            img.SetNativeSize();
            img.raycastTarget = false;
        }
    }
}
