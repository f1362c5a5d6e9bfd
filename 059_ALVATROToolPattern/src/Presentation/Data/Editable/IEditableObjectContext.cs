namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    using System;

    /// <summary>
    ///   基本属性和方法
    /// </summary>
    public interface IEditableObjectContext
    {
        /// <summary>
        ///   追踪器，监视值的变化
        /// </summary>
        IEditTracker ChangeTracker { get; }

        /// <summary>
        ///   如果追踪器已更改将会触发此事件
        /// </summary>
        event EventHandler TrackerChanged;

        /// <summary>
        ///   是否存在更改
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        ///   如果不是编辑中的状态将会开始一个编辑任务<see cref="BeginEdit"/>
        /// </summary>
        void BeginEdit();

        /// <summary>
        ///   结束一个编辑任务<see cref="EndEdit"/>
        /// </summary>
        void EndEdit();

        /// <summary>
        ///   数据发生改变时标识<see cref="MarkEdit"/>
        /// </summary>
        void MarkEdit();

        /// <summary>
        ///   撤销改变<see cref="UndoEdit"/>
        /// </summary>
        void UndoEdit();

        /// <summary>
        ///   重做改变<see cref="RedoEdit"/>
        /// </summary>
        void RedoEdit();

        /// <summary>
        ///   取消改变，此操作无法撤销或重新执行<see cref="CancelEdit"/>
        /// </summary>
        void CancelEdit();
    }
}
