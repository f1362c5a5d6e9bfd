/*
 * Code-behind for the main screen's user control; its constructor only loads the XAML markup
 * through InitializeComponent.
 */
using System;
using System.Security.Principal;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.Common.Utilities;
using EventArgs = MELSALIO.Common.Utilities.EventArgs;
using FileEventArgs = MELSALIO.Common.Utilities.FileEventArgs;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.Main
{
	public partial class MainView : UserControl
	{
		public MainView()
		{
			InitializeComponent();
		}
	}
}
