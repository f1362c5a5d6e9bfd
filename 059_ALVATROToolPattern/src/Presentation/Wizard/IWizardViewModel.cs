namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    using System.Collections.Generic;
    using ALVATRO.ToolPattern.Presentation.Dialogs;

    /// <summary>
    /// Being a dialog view model, closing the wizard raises Closed; set Context and Steps before
    /// Initialize.
    /// </summary>
    public interface IWizardViewModel : IDialogViewModel
    {
        /// <summary>
        ///   上下文
        /// </summary>
        IWizardContext Context { get; set; }

        /// <summary>
        ///   激活的向导
        /// </summary>
        IWizardStepViewModel ActiveStep { get; set; }

        /// <summary>
        ///   向导集合
        /// </summary>
        IEnumerable<IWizardStepViewModel> Steps { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        void Initialize();
    }
}
