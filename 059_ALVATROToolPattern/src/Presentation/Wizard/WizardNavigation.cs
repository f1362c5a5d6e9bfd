namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    /// <summary>
    ///   向导导航
    ///   前进和后退
    /// </summary>
    public enum WizardNavigation
    {
        /// <summary>
        /// Forward is the default value of this enum.
        /// </summary>
        Forward,
        Back
    }
}
