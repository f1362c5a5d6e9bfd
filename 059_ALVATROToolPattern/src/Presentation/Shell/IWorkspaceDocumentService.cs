namespace ALVATRO.ToolPattern.Presentation.Shell
{
    /// <summary>
    ///   多文档接口服务定义
    /// </summary>
    public interface IWorkspaceDocumentService : ITabbedWorkspaceService
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="workspaceDocumentsHost"></param>
        void Initialize(object workspaceDocumentsHost);
    }
}
