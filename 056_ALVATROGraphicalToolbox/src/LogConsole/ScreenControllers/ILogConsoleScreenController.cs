namespace ALVATRO.GraphicalToolbox.LogConsole.ScreenControllers
{
    using ALVATRO.GraphicalToolbox.LogConsole.Screens;
    using ALVATRO.ToolPattern.Controllers;

    /// <summary>
    /// Represents controller for <see cref="ILogConsoleView"/> view component.
    /// </summary>
    public interface ILogConsoleScreenController : IController
    {
        /// <summary>
        /// Gets or sets the region name.
        /// </summary>
        string RegionName { get; set; }

        /// <summary>
        /// Gets the model view.
        /// </summary>
        ILogConsoleViewModel LogConsoleViewModel { get; }

        /// <summary>
        /// Shows <see cref="ILogConsoleView"/>.
        /// </summary>
        void ShowLogConsole();

        /// <summary>
        /// Hides <see cref="ILogConsoleView"/>.
        /// </summary>
        void HideLogConsole();
    }
}
