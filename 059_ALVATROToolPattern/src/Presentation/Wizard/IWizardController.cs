namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    using System;
    using System.ComponentModel;
    using ALVATRO.ToolPattern.Controllers;

    /// <summary>
    /// Drives the wizard through Perform; Navigating and Canceling are raised before the change and
    /// Navigated, Completed and Canceled after it. A Canceling handler can set Cancel to stop the
    /// wizard from closing.
    /// </summary>
    public interface IWizardController : IController, IServiceProvider
    {
        /// <summary>
        ///   步骤切换导航中
        /// </summary>
        event EventHandler<WizardNavigatingEventArgs> Navigating;

        /// <summary>
        ///   步骤切换导航后
        /// </summary>
        event EventHandler<WizardNavigatedEventArgs> Navigated;

        /// <summary>
        ///   向导动作完成
        /// </summary>
        event EventHandler Completed;

        /// <summary>
        ///   向导动作正在取消
        /// </summary>
        event EventHandler<CancelEventArgs> Canceling;

        /// <summary>
        ///   向导动作取消后
        /// </summary>
        event EventHandler Canceled;

        /// <summary>
        ///   激活状态改变
        /// </summary>
        event EventHandler ActiveStepChanged;

        /// <summary>
        ///   向导动作
        /// </summary>
        /// <param name="action"></param>
        void Perform(WizardAction action);
    }
}
