namespace ALVATRO.ToolPattern.Presentation.Docking
{
    /// <summary>
    /// Where a docked view sits; a null TabOrder leaves its order unset.
    /// </summary>
    public interface IDockingProperties
    {
        /// <summary>
        /// 视图位置
        /// </summary>
        DockingPosition Position { get; }

        /// <summary>
        /// 视图路径
        /// </summary>
        DockingPath Path { get; }

        /// <summary>
        /// 视图布局顺序
        /// </summary>
        int? TabOrder { get; }
    }
}
