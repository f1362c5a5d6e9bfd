/*
 * Hosts the error list as a screen bound to ErrorModelView that docks at the bottom and can
 * auto-hide, and forwards requests to jump to a record's source through the event broker. The
 * constructor registers the view's internalGotoSource event as a publisher of the shared
 * InternalGotoSourceEvent. Each GotoSource call then reaches subscribers such as
 * OutputViewModel.InternalGotoSource, which ignores senders other than its own View.
 */
namespace JaldaVex.Utility.FeedbackZone
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Controls;
	using JaldaVex.Presentation.Views;
	using ALVATRO.ToolPattern.Events;
	using ALVATRO.ToolPattern.Presentation.Docking;
	using ALVATRO.ToolPattern.Presentation.Screens;
	using Dock = ALVATRO.ToolPattern.Presentation.Docking.Dock;

	[Screen("ErrorOutput", "Error list", "Zones.Node.Messages", Responsible = typeof(ErrorModelView), DefaultLayout = ScreenLayout.Docked)]
	[GenericInstance]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	public partial class ErrorView : UserControl, IFeedbackView
	{
		#region Events
		/// <summary>
		/// The constructor passes this event to the broker by its name string, so renaming the
		/// event means changing that string too.
		/// </summary>
		public event EventHandler internalGotoSource;
		#endregion

		#region Methods

		public ErrorView(IEventBroker eventBroker)
		{
			eventBroker.RegisterPublisher(OutputViewModel.InternalGotoSourceEvent, this, "internalGotoSource");

			InitializeComponent();
			// Shown by the shell's "Main" docking region docked at its bottom, as its screen's default layout says.
			Dock.SetMetadata(this, new DockMetadata { Title = "Error list", Options = DockingOptions.Docked | DockingOptions.AutoHide, DefaultLayout = new Layout { State = DockingState.Docked, DockingProperties = new DockingProperties { Position = DockingPosition.Bottom } } });
		}

		public void GotoSource(int bufferIndex)
		{
			// With no subscriber attached, the call does nothing.
			if (internalGotoSource != null)
			{
				internalGotoSource(this, new InternalGotoSourceEventArgs(bufferIndex));
			}
		}
		#endregion
	} // class
} // namespace
