namespace ALVATRO.GraphicalToolbox.LogConsole.Screens
{
    using ALVATRO.ToolPattern.Localization;

    /// <summary>
    /// Represents log console view model.
    /// </summary>
    public interface ILogConsoleViewModel
    {
        /// <summary>
        /// Gets or sets title.
        /// </summary>
        ILocalizedData Title { get; set; }

        /// <summary>
        /// Gets the model.
        /// </summary>
        LogConsoleModelView Model { get; }
    }
}
