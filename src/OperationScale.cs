/*
 * Pinch zoom for this transform. With two or more touches, the change in distance between the
 * first two touches, divided by 300, is added to every scale axis. The result is capped at 2, and
 * the change is ignored if any axis would fall below 0.05.
 */
using UnityEngine;

public class OperationScale : MonoBehaviour
{

    private Touch oldTouch1; //上次触摸点1(手指1)  
    private Touch oldTouch2; //上次触摸点2(手指2)  



    void Start()
    {
      
    }

    void Update()
    {

        //触摸点不足两个  
        if (Input.touchCount <= 1)
        {
            return;
        }

        Touch newTouch1 = Input.GetTouch(0);
        Touch newTouch2 = Input.GetTouch(1);

        //第2点刚开始接触屏幕, 只记录，不做处理  
        if (newTouch2.phase == TouchPhase.Began)
        {
            oldTouch2 = newTouch2;
            oldTouch1 = newTouch1;
            return;
        }

        //计算老的两点距离和新的两点间距离，变大要放大模型，变小要缩放模型  
        float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
        float newDistance = Vector2.Distance(newTouch1.position, newTouch2.position);

        //两个距离之差，为正表示放大手势， 为负表示缩小手势  
        float offset = (newDistance - oldDistance)/300;

        Vector3 vector3 = transform.localScale;
        Vector3 vector31 = new Vector3(vector3.x + offset, vector3.y + offset, vector3.z + offset);

        // Only x is tested; when it exceeds 2, all three axes become 2.
        if (vector31.x> 2)
        {
            vector31.x = 2;
            vector31.y = 2;
            vector31.z = 2;
        }

        // Shrinks below the range are dropped rather than clamped, so the scale keeps its last
        // value.
        if (vector31.x >= 0.05f && vector31.y >= 0.05f && vector31.z >= 0.05f )
        {
            transform.localScale = vector31;
        }

        //记住最新的触摸点，下次使用  
        oldTouch1 = newTouch1;
        oldTouch2 = newTouch2;
    }
}
