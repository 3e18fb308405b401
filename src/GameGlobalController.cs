/*
 * Holds two static flags shared by all callers. GamePlay is a nesting counter of pause requests
 * that is exposed as a bool, while CanOperationPanel is a plain switch.
 */
using UnityEngine;

/// <summary>
/// 全局的规则
/// </summary>
public class GameGlobalController
{
    private static int count = 0 ;

    private static bool gamePlay = true;

    /// <summary>
    /// 游戏是否正在进行对应的小游戏
    /// </summary>
    public static bool GamePlay
    {
        get
        {
            // A count of zero or below means no pause request is outstanding.
            if ( count <= 0 )
            {
                return true;
            }
            return false;
        }

        set
        {
            // Every false must be matched by a true. Example: false, false, true leaves count at
            // 1, so GamePlay stays false until a second true; extra trues are clamped at 0.
            if ( !value )
            {
                count++;
            }
            else
            {
                count--;

                if ( count < 0 )
                {
                    count = 0;
                    Debug.Log( "Count 小于 0" );
                }
            }
            Debug.LogError( "count : " + count );
        }
    }

    private static bool canOperationPanel = true;

    /// <summary>
    /// 判断是否为活跃状态
    /// </summary>
    public static bool CanOperationPanel
    {
        get
        {
            return canOperationPanel;
        }

        set
        {
            canOperationPanel = value;
        }
    }
}
