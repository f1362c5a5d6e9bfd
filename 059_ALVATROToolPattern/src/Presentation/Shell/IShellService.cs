namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using ALVATRO.ToolPattern.WorkItems;

    /// <summary>
    ///   启动View服务
    /// </summary>
    public interface IShellService
    {
        /// <summary>
        ///   根据试图元数据和工作控制器启动对应的View端口
        /// </summary>
        /// <param name="metadata">视图元数据</param>
        /// <param name="workItem">工作控制器</param>
        /// <returns>视图端口</returns>
        IViewPort OpenViewPort(IViewPortMetadata metadata, WorkItem workItem);
    }
}
