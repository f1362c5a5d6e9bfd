namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    /// <summary>
    ///   向导动作的类型
    ///   开始 步骤 完成 结束
    /// </summary>
    public enum WizardStepType
    {
        /// <summary>
        /// Start is the default value for a step type.
        /// </summary>
        Start,
        Step,
        Finish,
        Complete
    }
}
