/*
 * Names three click-mark codes whose explicit values, 3 to 5, are what an int cast yields.
 */
namespace Assets.Scripts.UI
{
    /// <summary>
    /// 运营打点类型（与OperationState的编号不重复）
    /// </summary>
    public enum OperateType
    {
        SetClick = 3,
        LevelClick = 4,
        AchievementClick = 5,
    }
}
