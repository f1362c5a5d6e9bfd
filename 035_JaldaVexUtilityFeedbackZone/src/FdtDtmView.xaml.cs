/*
 * Hosts the FdtDtmModelView output as a screen and publishes requests to jump to a record's source
 * as the broker's shared InternalGotoSourceEvent. It works like the other feedback views but sets
 * no docking metadata of its own.
 */
namespace JaldaVex.Utility.FeedbackZone
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Controls;
	using JaldaVex.Presentation.Views;
	using ALVATRO.ToolPattern.Events;
	using ALVATRO.ToolPattern.Presentation.Screens;

	[Screen("FdtDtmOutput", "Output", "Zones.Node.Messages", Responsible = typeof(FdtDtmModelView))]
	[GenericInstance]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
	public partial class FdtDtmView : UserControl, IFeedbackView
	{
		#region Events
		public event EventHandler internalGotoSource;
		#endregion

		#region Methods

		public FdtDtmView(IEventBroker eventBroker)
		{
			eventBroker.RegisterPublisher(OutputViewModel.InternalGotoSourceEvent, this, "internalGotoSource");

			InitializeComponent();
		}

		public void GotoSource(int bufferIndex)
		{
			// The buffer index is passed on unchanged, and nothing happens while no subscriber is
			// attached.
			if (internalGotoSource != null)
			{
				internalGotoSource(this, new InternalGotoSourceEventArgs(bufferIndex));
			}
		}
		#endregion
	} // class
} // namespace
