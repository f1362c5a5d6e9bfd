namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    using System;

    /// <summary>
    ///   向导动作视图模型
    /// </summary>
    public interface IWizardStepViewModel
    {
        /// <summary>
        ///   向导内容
        /// </summary>
        IWizardContext Context { get; set; }

        /// <summary>
        ///   向导类型
        /// </summary>
        WizardStepType StepType { get; }

        /// <summary>
        ///   激活后触发
        /// </summary>
        event EventHandler Activated;

        /// <summary>
        ///   取消激活后触发
        /// </summary>
        event EventHandler Deactivated;

        /// <summary>
        /// 初始化
        /// </summary>
        void Initialize();
    }
}
