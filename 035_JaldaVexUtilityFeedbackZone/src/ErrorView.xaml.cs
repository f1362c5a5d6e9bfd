namespace JaldaVex.Utility.FeedbackZone
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Controls;
	using JaldaVex.Presentation.Views;
	using ALVATRO.ToolPattern.Events;
	using ALVATRO.ToolPattern.Presentation.Screens;

	[Screen("ErrorOutput", "Error list", "Zones.Node.Messages", Responsible = typeof(ErrorModelView), DefaultLayout = ScreenLayout.Docked)]
	[GenericInstance]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	public partial class ErrorView : UserControl, IFeedbackView
	{
		#region Events
		public event EventHandler internalGotoSource;
		#endregion

		#region Methods

		/// <summary>
		/// Publishes to the shared internal event; the view model forwards only when it owns this
		/// view.
		/// </summary>
		public ErrorView(IEventBroker eventBroker)
		{
			// The string must stay equal to the internalGotoSource event name or nothing is
			// raised.
			eventBroker.RegisterPublisher(OutputViewModel.InternalGotoSourceEvent, this, "internalGotoSource");

			InitializeComponent();
		}

		/// <summary>
		/// Does nothing when no subscriber is attached.
		/// </summary>
		public void GotoSource(int bufferIndex)
		{
			if (internalGotoSource != null)
			{
				internalGotoSource(this, new InternalGotoSourceEventArgs(bufferIndex));
			}
		}
		#endregion
	} // class
} // namespace
