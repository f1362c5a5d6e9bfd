namespace ALVATRO.Workbench.Shell.Commands
{
    using System;
    using System.Windows.Input;

    using ALVATRO.ToolPattern.Presentation;
	using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.Shell;

    using ALVATRO.Workbench.Shell.Views;

	/// <summary>
	/// Represents the command model associated to the "ReturnFromFullScreenMode" command.
	/// </summary>
	public class ReturnFromFullScreenModeCommandModel : RoutedCommandModelBase
    {
        /// <summary>
        /// Occurs when Contextual DisplayMode change to back from fullscreen.
        /// </summary>
        public event EventHandler ContextualDisplayModeChange;

        /// <summary>
        /// Creates a new <see cref="ReturnFromFullScreenModeCommandModel"/> instance.
        /// </summary>
        public ReturnFromFullScreenModeCommandModel()
            : base(ShellCommands.EscapeFullScreen)
        {
        }

        /// <summary>
        /// Called when the <see cref="ICommand.Execute"/> method gets called.
        /// </summary>
        /// <param name="e">An <see cref="ExecutedRoutedEventArgs"/> that contains
        /// the event data.</param>
        protected override void OnExecuted(ExecutedRoutedEventArgs e)
        {
            // The parameter is cast directly, so a non-null parameter that is not an
            // IFullScreenWindow throws InvalidCastException; a null parameter is passed on as
            // null.
            OnContextualDisplayModeChange((IFullScreenWindow)e.Parameter);

            base.OnExecuted(e);
        }

        private void OnContextualDisplayModeChange(IFullScreenWindow fullScreenWindow)
        {
            // With no subscribers the command does nothing beyond the base handling.
            if (this.ContextualDisplayModeChange != null)
            {
                this.ContextualDisplayModeChange(this, new ReturnFromFullScreenEventArgs(fullScreenWindow));
            }
        }
    }
}
