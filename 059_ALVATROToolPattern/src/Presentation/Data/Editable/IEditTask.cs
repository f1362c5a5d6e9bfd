namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    /// <summary>
    ///   编辑任务的一些方法，根据值属性的改变会创建相应的方法，一连串的方法会被统计到当前箱中
    /// </summary>
    public interface IEditTask
    {
        /// <summary>
        ///   更新IEditable
        /// </summary>
        void UpdateEditable();

        /// <summary>
        ///   重置IEditable
        /// </summary>
        void ResetEditable();

        /// <summary>
        ///   提交改变
        /// </summary>
        void CommittChanges();
    }
}
