namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    /// <summary>
    ///   编辑任务中出于编辑状态下的堆栈，除了提供Push方式的堆栈记录外还包含可撤销、重做的能力
    /// </summary>
    public interface IEditTracker : IEditTask
    {
        /// <summary>
        ///   是否有改变
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        ///   编辑状态
        /// </summary>
        EditTrackerStatus Status { get; }

        /// <summary>
        ///   如果上一个任务已关闭将会创建一个编辑的堆栈，然后可以开始添加编辑任务
        /// </summary>
        void BeginEdit();

        /// <summary>
        ///   增加一个编辑任务，如果存在编辑状态的堆栈<see cref="BeginEdit"/>
        ///   并且还没有结束状态下的堆栈<see cref="EndEdit"/>将会添加一个编辑任务
        /// </summary>
        /// <param name="task"></param>
        void AddTask(IEditTask task);

        /// <summary>
        ///   更新所有的更改
        /// </summary>
        void EndEdit();

        /// <summary>
        ///   禁用追踪器
        /// </summary>
        void DisableTracking();

        /// <summary>
        ///   启用追踪器
        /// </summary>
        void EnableTracking();
    }

    /// <summary>
    ///   编辑任务追踪器的三种状态
    /// </summary>
    public enum EditTrackerStatus
    {
        /// <summary>
        /// New is the default value, so an uninitialized status reads as New; keep it first if the
        /// order of members changes.
        /// </summary>
        New,
        Editing,
        Closed
    }
}
