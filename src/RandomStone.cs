/*
 * Spawns stones in bursts while creation is enabled, and pauses while a press message reports the
 * input held. The Start coroutine creates four stones and then waits one second. While creation is
 * disabled, it rechecks every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomStone : MonoBehaviour
{
    public List<GameObject> point;
    public List<GameObject> preStone;
    public float force=100;
    public bool isCreate = true;

    private void Awake() {
        MessageManager.Instance.AddListener<bool>(LittleGame.SendPress, Press);
    }
    private void Press(bool t1) {
        isCreate = !t1;
    }
    IEnumerator Start()
    {
        while (true) {
            if (isCreate) {
                CreateStone();
                CreateStone();
                CreateStone();
                CreateStone();
                yield return new WaitForSeconds(1f);
                continue;
            }
            yield return 1;
        }
        
    }

    private void CreateStone() {
        // Integer Random.Range(0, 2) yields 0 or 1, so only the first two prefabs and spawn points
        // are used; each stone gets a random horizontal push within plus or minus force.
        GameObject stone = Object.Instantiate(preStone[Random.Range(0, 2)]);
        stone.transform.SetParent(this.transform);
        stone.transform.position = point[Random.Range(0,2)].transform.position;
        stone.transform.localScale = Vector3.one;
        stone.transform.localEulerAngles = Vector3.zero;
        stone.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-force,force),0));
    }
    private void OnDestroy() {
        MessageManager.Instance.RemoveListener<bool>(LittleGame.SendPress, Press);
    }
}
