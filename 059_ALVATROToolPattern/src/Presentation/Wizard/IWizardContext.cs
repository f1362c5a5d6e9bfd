namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    using System;
    using System.ComponentModel;

    /// <summary>
    ///   向导设置上下文
    /// </summary>
    public interface IWizardContext : INotifyPropertyChanged
    {
        /// <summary>
        /// 数据内容
        /// </summary>
        object DataContext { get; set; }

        /// <summary>
        /// 能否跳转到前一步
        /// </summary>
        bool CanPrevious { get; set; }

        /// <summary>
        /// 能否跳转到下一步
        /// </summary>
        bool CanNext { get; set; }

        /// <summary>
        /// 能否完成跳转到下下步
        /// </summary>
        bool CanFinish { get; set; }

        /// <summary>
        /// 能否毫无阻力的完成操作
        /// </summary>
        bool CanComplete { get; set; }

        /// <summary>
        /// 能否取消动作
        /// </summary>
        bool CanCancel { get; set; }

        /// <summary>
        /// 数据内容发生改变时触发
        /// </summary>
        event EventHandler DataContextChanged;
    }
}
