namespace ALVATRO.GraphicalToolbox.LogConsole.Settings
{
    using System.Collections.Generic;

    /// <summary>
    /// Represent object for provinding <see cref="ILogConsoleSettings"/>.
    /// </summary>
    public interface ILogConsoleSettingsProvider
    {
        /// <summary>
        /// Gets all LogConsole settings.
        /// </summary>
        /// <returns>iteration of <see cref="ILogConsoleSettings"/>.</returns>
        IEnumerable<ILogConsoleSettings> GetAllSettings();

        /// <summary>
        /// Gets <see cref="ILogConsoleSettings"/>.
        /// </summary>
        /// <param name="name">Name of <see cref="ILogConsoleSettings"/>.</param>
        /// <returns><see cref="ILogConsoleSettings"/>.</returns>
        ILogConsoleSettings GetSettings(string name);
    }
}
