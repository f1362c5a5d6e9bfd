namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// 关闭任务
    /// </summary>
    public interface ICloseAware
    {
        /// <summary>
        /// 能否关闭
        /// </summary>
        bool CanClose();

        /// <summary>
        /// 视图关闭之后
        /// </summary>
        void AfterClose();
    }
}
