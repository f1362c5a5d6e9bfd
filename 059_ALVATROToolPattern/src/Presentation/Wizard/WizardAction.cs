namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    /// <summary>
    ///   向导动作
    /// </summary>
    public enum WizardAction
    {
        /// <summary>
        ///   下一步
        /// </summary>
        Next,

        /// <summary>
        ///   上一步
        /// </summary>
        Previous,

        /// <summary>
        ///   完成
        /// </summary>
        Finish,

        /// <summary>
        ///   完成
        /// </summary>
        Complete,

        /// <summary>
        ///   取消
        /// </summary>
        Cancel
    }
}
