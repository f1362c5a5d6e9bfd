/*
 * Hosts the application output as a screen bound to OutputModelView and publishes requests to jump
 * to a record's source as the broker's shared InternalGotoSourceEvent.
 */
namespace JaldaVex.Utility.FeedbackZone
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Controls;
	using JaldaVex.Presentation.Views;
	using ALVATRO.ToolPattern.Events;
	using ALVATRO.ToolPattern.Presentation.Screens;

	[Screen("ApplicationOutput", "Output", "Zones.Node.Messages", Responsible = typeof(OutputModelView))]
	[GenericInstance]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	public partial class OutputView : UserControl, IFeedbackView
	{
		#region Events
		public event EventHandler internalGotoSource;
		#endregion
	
		#region Methods

		public OutputView(IEventBroker eventBroker)
		{
			// The string must match the event field's name declared above, since it names the
			// event to the broker.
			eventBroker.RegisterPublisher(OutputViewModel.InternalGotoSourceEvent, this, "internalGotoSource");

			InitializeComponent();
		}

		public void GotoSource(int bufferIndex)
		{
			// Nothing is raised while no subscriber is attached.
			if (internalGotoSource != null)
			{
				internalGotoSource(this, new InternalGotoSourceEventArgs(bufferIndex));
			}
		}
		#endregion
	} // class
} // namespace
