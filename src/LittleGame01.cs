/*
 * Runs a swipe puzzle in which the player touches a marked hotspot and then drags. The drag's
 * direction picks which of two parallelograms replaces the rectangle. SendTargetID components add
 * hotspot ids to targetList, Update reacts to touches only while that list is non-empty, and it
 * clears the list once all fingers lift. After the swap, a click on either parallelogram, reported
 * by a SendClickItemName message, is judged correct and opens the settlement panel; any other
 * click is judged wrong. Disabling the object restores the rectangle and clears all state.
 */
using System.Collections.Generic;
using UnityEngine;

public class LittleGame01 : MonoBehaviour
{
    public static LittleGame01 Instance
    {
        get;
        private set;
    }

    //多的 右（左）菱形
    public GameObject parallelogram_RightGo;
    //少的 左（右）菱形
    public GameObject parallelogram_LeftGo;

    public GameObject rectangleGo;

    public List<int> targetList;

    Touch oldT01;
    Touch oldT02;
    float oldDistance;
    [SerializeField] private bool isFinishflag = false;

    public Transform t01;
    public Transform t02;

    public Vector3 dir;
    private void Awake ( )
    {
        // The world positions of the t01 and t02 markers fix the reference direction once, in
        // Awake.
        dir = ( t02.position - t01.position ).normalized;
        Instance = this;
        targetList = new List<int>();
    }

    private void Start ( )
    {
        MessageManager.Instance.AddListener<string , Vector3>( LittleGame.SendClickItemName , GetItemName );
    }

    /// <summary>
    /// 接收物体名称
    /// </summary>
    private void GetItemName ( string t1 , Vector3 pos)
    {
        if ( t1 == "parallelogram_Right" || t1 == "parallelogram_Left" )
        {
            if ( isFinishflag )
            {
                // The correct mark is placed at the right parallelogram's position even when the
                // left one was clicked.
                JudgePanel.Instance.ShowJudge(parallelogram_RightGo.transform.position, true , () =>
                {
                    SettlementPanel.Instance.OpenPanel();
                });
                return;
            }
        }
        JudgePanel.Instance.ShowJudge(pos , false);
    }

    void Update ( )
    {
        if(isFinishflag)
        {
            return;
        }
        if ( Input.touchCount >= 1 && JudgeCorrect() )
        {

            Touch newT01 = Input.GetTouch(0);

            if ( newT01.phase == TouchPhase.Began )
            {
                oldT01 = newT01;
                oldDistance = 0;
            }

            if ( newT01.phase == TouchPhase.Moved )
            {
                // The drag direction runs from where the touch began to where it is now, with both
                // points in world space.
                Vector3 b = ( Camera.main.ScreenToWorldPoint( newT01.position ) - Camera.main.ScreenToWorldPoint( oldT01.position ) ).normalized;

                // The dot product of two unit vectors is the cosine of their angle. Example: dir
                // (1,0,0) with a drag of (0.6,0.8,0) gives 0.6 and shows the right shape;
                // (-0.6,0.8,0) gives -0.6 and shows the left; a perpendicular drag, 0, counts as
                // left.
                float angle = Vector3.Dot( dir , b );
                if ( angle > 0 )
                {
                    parallelogram_RightGo.SetActive( true );
                }
                else
                {
                    parallelogram_LeftGo.SetActive( true );
                }
                rectangleGo.SetActive( false );
                // With the flag set, Update returns early, so only the first move of a gesture
                // decides the result.
                isFinishflag = true;
            }
        }
        if(Input.touchCount == 0)
        {
            // Lifting every finger clears the hotspots, so a new gesture must pass over a hotspot
            // again.
            RemoveAllTouchPoint();
        }
    }


    /// <summary>
    /// 添加目标点
    /// </summary>
    public void AddTargetTouchPoint ( int id )
    {
        // Keeps at most two distinct ids; repeated or later ids are ignored.
        if ( targetList.Count < 2 && !targetList.Contains( id ) )
        {
            targetList.Add( id );
        }
    }

    /// <summary>
    /// 移除所有点
    /// </summary>
    public void RemoveAllTouchPoint ( )
    {
        targetList.Clear();
    }

    /// <summary>
    /// 判断是否正确
    /// </summary>
    bool JudgeCorrect()
    {
        if(targetList.Count > 0)
        {
            return true;
        }
        return false;
    }

    bool IsRightDiagonal()
    {
        switch ( targetList[0] )
        {
            case 1:
                return false;
            case 2:
                return true;
            case 3:
                return true;
            case 4:
                return false;
            default:
                return false;
        }
    }
    private void RestAllData ( )
    {
        rectangleGo.SetActive( true );
        parallelogram_RightGo.SetActive( false );
        parallelogram_LeftGo.SetActive( false );
        RemoveAllTouchPoint();
        isFinishflag = false;
    }

    private void OnDisable ( )
    {
        RestAllData();
    }

    private void OnDestroy ( )
    {
        MessageManager.Instance.RemoveListener<string , Vector3>( LittleGame.SendClickItemName , GetItemName );
    }
}
