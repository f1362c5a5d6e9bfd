/*
 * Each member names one order of the left, bottom and right areas.
 */
namespace ALVATRO.ToolPattern.Presentation.Docking
{
    /// <summary>
    ///   停靠区域的排列顺序
    /// </summary>
    public enum DockingLayout
    {
        LeftBottomRight,
        RightBottomLeft,
        BottomLeftRight,
        LeftRightBottom
    }
}
