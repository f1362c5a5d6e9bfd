namespace ALVATRO.GraphicalToolbox.LogConsole
{
    using ALVATRO.GraphicalToolbox.LogConsole.Settings;
    using ALVATRO.ToolPattern.Localization;

    /// <summary>
    /// Interface reprezents LogConsole
    /// </summary>
    public interface ILogConsole
    {
        /// <summary>
        /// Gets or sets log console title.
        /// </summary>
        ILocalizedData Title { get; set; }

        /// <summary>
        /// Gets or sets <see cref="ILogConsole"/> settings.
        /// </summary>
        ILogConsoleSettings Settings { get; set; }

        /// <summary>
        /// Initialize logconsole.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Show log console view component.
        /// </summary>
        void Show();

        /// <summary>
        /// Hide log console view component.
        /// </summary>
        void Hide();

        /// <summary>
        /// Refresh log console view compponents.
        /// </summary>
        void Refresh();
    }
}
