/*
 * Punishes dragging any object in wronglist: a wrong judgement is shown and RestInfo is called on
 * every TransInfo. Each TransInfo is built in Start from one wronglist transform in local space.
 * Dragged objects outside the list are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class LittleGame_38 : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> wronglist;
    private List<TransInfo> infos;
    void Start() {
        infos = new List<TransInfo>();
        // Snapshots are taken once here, before any drag can move the items.
        for (int i = 0, a = wronglist.Count; i < a; i++) {
            TransInfo item = new TransInfo(wronglist[i].transform, Space.Self);
            
            infos.Add(item);
        }
        MessageManager.Instance.AddListener<GameObject>(LittleGame.SendDragItem, GetDragItem);
    }

    private void GetDragItem(GameObject t1) {
        if(wronglist.Contains(t1)) {

            JudgePanel.Instance.ShowJudge(false);

            for (int i = 0,a= infos.Count; i < a; i++) {
                infos[i].RestInfo();
            }
           
        }
    }
    void OnDestroy() {
        MessageManager.Instance.RemoveListener<GameObject>(LittleGame.SendDragItem, GetDragItem);
    }
}
