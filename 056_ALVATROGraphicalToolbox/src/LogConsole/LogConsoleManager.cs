/*
 * Keeps one log console per settings name and creates it on first request. The settings are looked
 * up by name and a console is taken from the service locator. The console is given those settings,
 * cached and initialized, so later show and hide calls reach the same instance.
 */
using System.Collections.Generic;
using ALVATRO.GraphicalToolbox.LogConsole.Settings;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Logging;
using CommonServiceLocator;

namespace ALVATRO.GraphicalToolbox.LogConsole
{
    public class LogConsoleManager : ILogConsoleManager
    {
        #region properties ------------------------------------------------------------------


        /// <summary>
        /// Keyed by settings name; entries are added once and never removed, so each name maps to
        /// one console for the manager's lifetime.
        /// </summary>
        private readonly Dictionary<string, ILogConsole> consoles = new Dictionary<string, ILogConsole>();
        public ILogConsoleSettingsProvider SettingsProvider { get; private set; }
        public IServiceLocator ServiceLocator { get; private set; }

        #endregion

        #region constructors ------------------------------------------------------------------

        public LogConsoleManager(IServiceLocator serviceLocator, ILogConsoleSettingsProvider logConsoleSettingsProvider)
        {
            SettingsProvider = logConsoleSettingsProvider;
            ServiceLocator = serviceLocator;
        }

        #endregion

        #region methods ------------------------------------------------------------------
        public ILogConsole InitializeLogConsole(string name)
        {
            Requires.NotNull(name, "name");

            if (!consoles.ContainsKey(name))
            {
                ILogConsoleSettings settings = SettingsProvider.GetSettings(name);
                if (settings == null)
                {
                    throw ExceptionBuilder.InvalidOperation("The log console settings of given name not exists");
                }
                
                ILogConsole console = ServiceLocator.GetInstance<ILogConsole>();
                // Settings are assigned before Initialize because a console without settings falls
                // back to the first configured entry instead of the named one.
                console.Settings = settings;
                consoles.Add(name, console);
                console.Initialize();
            }

            return consoles[name];
            
        }

        public void ShowLogConsole(string name)
        {
            Requires.NotNull(name, "name");
            
            if (!consoles.ContainsKey(name))
            {
                // Showing an unknown name creates its console first, so a name with no settings
                // throws from here.
                InitializeLogConsole(name);
            }

            consoles[name].Show();
        }

        public void HideLogConsole(string name)
        {
            Requires.NotNull(name, "name");
            
            // Hiding a name that was never initialized does nothing.
            if (consoles.ContainsKey(name))
            {
                consoles[name].Hide();
            }
        }

        #endregion
    }
}
