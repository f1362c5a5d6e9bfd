namespace ALVATRO.ToolPattern.Presentation.Shell
{
    /// <summary>
    ///   视图浏览显示位置的定位
    /// </summary>
    public enum OpenLocation
    {
        /// <summary>
        ///   仅切换视图
        /// </summary>
        GroupSwitch,

        /// <summary>
        ///   存在指定分组时切换视图所属的父窗口，否则创建一个窗口显示
        /// </summary>
        GroupWindow,

        /// <summary>
        ///   创建新窗口展示
        /// </summary>
        CreateWindow
    }
}
