namespace ALVATRO.GraphicalToolbox.LogConsole
{
    /// <summary>
    /// Manages log consoles by name.
    /// </summary>
    public interface ILogConsoleManager
    {
        /// <summary>
        /// Initializes log console
        /// </summary>
        /// <param name="name">Name of the log console.</param>
        /// <returns>The initialized log console.</returns>
        ILogConsole InitializeLogConsole(string name);

        /// <summary>
        /// Shows log console
        /// </summary>
        /// <param name="name">Name of the log console.</param>
        void ShowLogConsole(string name);

        /// <summary>
        /// Hides log console
        /// </summary>
        /// <param name="name">Name of the log console.</param>
        void HideLogConsole(string name);
    }
}
