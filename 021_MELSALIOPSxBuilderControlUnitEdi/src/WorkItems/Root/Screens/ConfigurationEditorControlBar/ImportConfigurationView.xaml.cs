/*
 * Code-behind for a WPF window whose closing can be blocked by its view model, with an event
 * raised on each attempt to close it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MELSALIO.Common.Interface;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid;
using Microsoft.Win32;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
	/// <summary>
	/// Interaction logic for ImportConfigurationView.xaml
	/// </summary>
	public partial class ImportConfigurationView
	{
		public event WindowIsClosedByUserHandler OnWindowIsClosedByUser;
		public delegate void WindowIsClosedByUserHandler(object sender, EventArgs e);

		public ImportConfigurationView()
		{
			InitializeComponent ();
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Expects DataContext to hold an ImportConfigurationViewModel; its
			// PreventWindowClosing flag decides whether the close is cancelled.
			if ((DataContext as ImportConfigurationViewModel).PreventWindowClosing)
			{
				e.Cancel = true;
			}

			// Notifies subscribers even when the close was just cancelled.
			SendWindowIsClosedByUserEvent();
		}

		private void SendWindowIsClosedByUserEvent()
		{
			// With no subscribers, nothing is raised.
			if (OnWindowIsClosedByUser == null)
			{
				return;
			}

			OnWindowIsClosedByUser(this, null);
		}
	}

}
