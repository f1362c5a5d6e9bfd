/*
 * Code-behind for a WPF window that lets its view model veto closing and tells subscribers about
 * every close attempt.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MELSALIO.Common.Interface;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
	/// <summary>
	/// Interaction logic for CreateConfigurationView.xaml
	/// </summary>
	public partial class CreateConfigurationView
	{
		public event WindowIsClosedByUserHandler OnWindowIsClosedByUser;
		public delegate void WindowIsClosedByUserHandler(object sender, EventArgs e);

		public CreateConfigurationView()
		{
			InitializeComponent ();
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Requires DataContext to be a CreateConfigurationViewModel; when PreventWindowClosing
			// is true, the close is cancelled.
			if ((DataContext as CreateConfigurationViewModel).PreventWindowClosing)
			{
				e.Cancel = true;
			}

			// Runs whether or not the close was cancelled, so listeners learn of attempts, not
			// only finished closes.
			SendWindowIsClosedByUserEvent();
		}

		private void SendWindowIsClosedByUserEvent()
		{
			if (OnWindowIsClosedByUser == null)
			{
				return;
			}

			// Handlers receive null rather than an EventArgs instance.
			OnWindowIsClosedByUser(this, null);
		}
	}

}
