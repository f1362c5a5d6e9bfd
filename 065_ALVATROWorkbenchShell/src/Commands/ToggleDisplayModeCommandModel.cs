namespace ALVATRO.Workbench.Shell.Commands
{
	using System;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Media;

	using ALVATRO.ToolPattern;
	using ALVATRO.ToolPattern.Presentation;
	using ALVATRO.ToolPattern.Presentation.Commands;
	using ALVATRO.ToolPattern.Presentation.Shell;

	using ALVATRO.Workbench.Shell.Views;

	/// <summary>
	/// Represents the command model associated to the "ToggleDisplayMode" command.
	/// </summary>
	public class ToggleDisplayModeCommandModel : RoutedCommandModelBase
	{
		private readonly IShell shell;

		/// <summary>
		/// Creates a new <see cref="ToggleDisplayModeCommandModel"/> instance.
		/// </summary>
		/// <param name="shell">The shell.</param>
		/// <exception cref="ArgumentNullException"><paramref name="shell"/> is <see langword="null"/> (<see cref="Nothing"/> in Visual Basic).</exception>
		public ToggleDisplayModeCommandModel(IShell shell)
			: base(ShellCommands.ToggleFullScreen)
		{
			Requires.NotNull(shell, nameof(shell));

			this.shell = shell;
		}

		/// <summary>
		/// Called when the <see cref="ICommand.Execute"/> method gets called.
		/// </summary>
		/// <param name="e">An <see cref="ExecutedRoutedEventArgs"/> that contains the event data.</param>
		protected override void OnExecuted(ExecutedRoutedEventArgs e)
		{
			// Marking the event handled first stops an outer handler from toggling the same window
			// a second time.
			if (!e.Handled)
			{
				e.Handled = true;

				// An explicit window parameter wins; otherwise the nearest full-screen window
				// above the source element is used.
				IFullScreenWindow window = (e.Parameter as IFullScreenWindow) ?? FindWindow(e);
				// With no window found, the base handling is skipped as well.
				if (window != null)
				{
					ToggleDisplayMode(window);
					base.OnExecuted(e);
				}
			}
		}

		/// <summary>
		/// Called when the <see cref="ICommand.CanExecute"/> method gets called.
		/// </summary>
		/// <param name="e">An <see cref="CanExecuteRoutedEventArgs"/> that contains the event data.</param>
		protected override void OnCanExecute(CanExecuteRoutedEventArgs e)
		{
			// Always handled here; the base decides CanExecute only when no window is found.
			e.Handled = true;
			IFullScreenWindow window = (e.Parameter as IFullScreenWindow) ?? FindWindow(e);
			if (window != null)
			{
				// Entering full screen needs active content, but leaving it is always allowed so a
				// window cannot get stuck in full screen.
				e.CanExecute = window.HasActiveContent || window.CurrentMode == DisplayMode.FullScreen;
			}
			else
			{
				base.OnCanExecute(e);
			}
		}

		private IFullScreenWindow FindWindow(RoutedEventArgs e)
		{
			Visual visual = e.Source as Visual;
			IFullScreenWindow window = visual as IFullScreenWindow;
			// Walks up the visual tree; stops at the root, or at a non-Visual element such as a
			// Visual3D, returning null.
			while (visual != null && window == null)
			{
				visual = VisualTreeHelper.GetParent(visual) as Visual;
				window = visual as IFullScreenWindow;
			}

			return window;
		}

		private void ToggleDisplayMode(IFullScreenWindow window)
		{
			// Modes other than Normal and FullScreen are left unchanged.
			switch (window.CurrentMode)
			{
				case DisplayMode.Normal:
					window.SwitchToFullScreen();
					break;
				case DisplayMode.FullScreen:
					window.SwitchBackFromfullScreen();
					break;
			}
		}

		/// <summary>
		/// Only leaves full screen and never enters it, so a repeated escape request on a normal
		/// window does nothing.
		/// </summary>
		private void OnContextualDisplayModeChange(object sender, EventArgs e)
		{
			ReturnFromFullScreenEventArgs args = e as ReturnFromFullScreenEventArgs;
			if (args != null && args.FullScreenWindow != null)
			{
				IFullScreenWindow fullScreenWindow = args.FullScreenWindow;
				DisplayMode currentMode = fullScreenWindow.CurrentMode;
				if (currentMode == DisplayMode.FullScreen)
				{
					fullScreenWindow.SwitchBackFromfullScreen();
				}
			}
		}
	}
}
