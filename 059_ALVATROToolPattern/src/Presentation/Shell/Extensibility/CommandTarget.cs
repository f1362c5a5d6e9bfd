namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    /// <summary>
    ///   路由命令的目标，源视图中定义了路由的命令，对应的执行在以下三种按钮中查找执行。在视图中找输入焦点所在的元素、找当前容器、找视图所述的窗口
    /// </summary>
    public enum CommandTarget
    {
        /// <summary>
        ///   输入焦点内的元素
        /// </summary>
        FocusedElement,

        /// <summary>
        ///   存放视图内容的容器
        /// </summary>
        ActiveDocument,

        /// <summary>
        ///   视图所在的窗口
        /// </summary>
        CurrentWindow
    }
}
