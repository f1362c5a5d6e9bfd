namespace ALVATRO.ToolPattern.Presentation.Shell
{
    /// <summary>
    ///   描述shell展示的模式，暂时包含窗口模式和全屏模式
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        ///   窗口模式
        /// </summary>
        Normal,

        /// <summary>
        ///   全屏模式
        /// </summary>
        FullScreen
    }
}
