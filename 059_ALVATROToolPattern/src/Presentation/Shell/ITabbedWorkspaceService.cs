namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    /// <summary>
    ///   多文档模式下页面跳转服务
    /// </summary>
    public interface ITabbedWorkspaceService
    {
        /// <summary>
        ///   多文档情况下当前的文档发生变化时触发
        /// </summary>
        event EventHandler ActiveContentChanged;

        /// <summary>
        ///   获取当前的浏览文档
        /// </summary>
        /// <returns>多文档切换页面控制器</returns>
        ViewModel GetActiveContent();
    }
}
