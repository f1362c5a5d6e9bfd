/*
 * Keeps a window's size, position and state in one settings object that a personalization service
 * stores under a fixed key. Attach subscribes to the service's load and save requests and loads
 * once at once. A load copies a stored value into the same instance that Settings exposes, or
 * falls back to configured defaults when nothing is stored. A save writes that instance back. A
 * minimized state becomes Normal on both paths.
 */
namespace ALVATRO.Workbench.Shell.ViewModels
{
    using System;
    using System.Windows;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Personalization;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    public class WindowSettingsExtension : ExtensionBase
    {
        private const string ParameterName = "http://zallanex-electric.com/parameters/workbench/layout/mainwindowsettings";

        private readonly IPersonalizationService personalization;
        /// <summary>
        /// Created once and never replaced; Load copies into it field by field, so anyone holding
        /// the Settings reference sees reloaded values without rebinding.
        /// </summary>
        private readonly WindowStateSettings settings = new WindowStateSettings();

        public WindowSettingsExtension(IPersonalizationService personalization)
        {
            Requires.NotNull(personalization, "personalization");
            this.personalization = personalization;
        }

        public IWindowStateSettings Settings
        {
            get { return this.settings; }
        }

        /// <summary>
        /// The owner is not used. Subscribing before the first Load means later load requests from
        /// the service refresh the same instance.
        /// </summary>
        public override void Attach(ViewModel owner)
        {
            this.personalization.LoadRequested += this.OnLoadRequested;
            this.personalization.SaveRequested += this.OnSaveRequested;
            this.Load();
        }

        private void OnLoadRequested(object sender, EventArgs e)
        {
            this.Load();
        }

        private void OnSaveRequested(object sender, EventArgs e)
        {
            this.Save();
        }

        private void Load()
        {
            WindowStateSettings state = this.personalization.GetValue<WindowStateSettings>(ParameterName);
            if (state != null)
            {
                this.settings.Height = state.Height;
                this.settings.Width = state.Width;
                this.settings.Top = state.Top;
                this.settings.Left = state.Left;
                // Minimized maps to Normal so the window never reopens minimized; Maximized and
                // Normal pass through unchanged.
                this.settings.State = state.State == WindowState.Minimized ? WindowState.Normal : state.State;
            }
            else
            {
                this.settings.Height = AppSettings.Current.Workbench.DefaultHeight;
                this.settings.Width = AppSettings.Current.Workbench.DefaultWidth;
                // NaN is WPF's unset value for Left and Top, so with nothing stored the window's
                // startup location decides placement.
                this.settings.Top = double.NaN;
                this.settings.Left = double.NaN;
                this.settings.State = WindowState.Normal;
            }
        }

        private void Save()
        {
            // This changes the live settings, not only the stored copy, so after saving while
            // minimized Settings.State reads Normal.
            if (this.settings.State == WindowState.Minimized)
            {
                this.settings.State = WindowState.Normal;
            }

            this.personalization.SetValue(ParameterName, this.settings);
        }
    }
}
