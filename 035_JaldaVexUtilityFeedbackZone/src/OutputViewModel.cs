/*
 * Drives an output pane: its commands clear the model's buffer, refresh and select output sources,
 * and toggle line wrapping. A view raises InternalGotoSourceEvent with a record index; this model,
 * subscribed to that event, accepts it only from its own View. It then asks the model for
 * goto-source arguments and republishes them as FeedbackEvents.GotoSourceEvent. CanClose always
 * allows closing, and AfterClose raises Closed.
 */
namespace JaldaVex.Utility.FeedbackZone
{
	using System;
	using System.ComponentModel;
	using System.Windows;
	using JaldaVex.Business;
	using ALVATRO.ToolPattern.Controllers;
	using ALVATRO.ToolPattern.Events;
	using ALVATRO.ToolPattern.Presentation.Commands;
	using ALVATRO.ToolPattern.Presentation.ViewModels;

	public class OutputViewModel : ViewModel<IController, OutputModelView>, ICloseAware
	{
		#region Events
		public const string InternalGotoSourceEvent = "InternalGotoSourceEvent";
		public event EventHandler gotoSource;
		public event EventHandler Closed;
		public event EventHandler<CancelEventArgs> Closing;
		#endregion

		#region Properties

		public TextWrapping WrapMessage
		{
			get { return wrapMessage; }

			set
			{
				wrapMessage = value;
				OnPropertyChanged("WrapMessage");
			}
		}
		#endregion

		#region Constructors
		public OutputViewModel(IController screenController, OutputModelView model, IEventBroker eventBroker)
			: base(screenController, model)
		{			
			eventBroker.RegisterSubscriber(InternalGotoSourceEvent, InternalGotoSource);
			eventBroker.RegisterPublisher(FeedbackEvents.GotoSourceEvent, this, "gotoSource");

			Initialize();
		}
		#endregion

		#region Method overrides
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			Commands.Add("ClearOutput", CommandModelFactory.Create<object>(ClearOutput));
			Commands.Add("WrapOutput", CommandModelFactory.Create<object>(WrapOutput));
			Commands.Add("RefreshBufferList", CommandModelFactory.Create<object>(RefreshBufferList));
			Commands.Add("SelectBuffer", CommandModelFactory.Create<object>(SelectBuffer));			
		}
		#endregion

		#region Methods

		protected internal void RefreshBufferList(object sender, ExecutedEventArgs<object> args)
		{
			Model.RefreshOutputSources();
		}

		protected internal void ClearOutput(object sender, ExecutedEventArgs<object> args)
		{
			Model.ClearBuffer();
		}

		protected internal void WrapOutput(object sender, ExecutedEventArgs<object> args)
		{
			// Starting from the initial NoWrap, the first call gives Wrap and the next gives
			// NoWrap again; any value other than Wrap also becomes Wrap.
			WrapMessage = WrapMessage == TextWrapping.Wrap ? TextWrapping.NoWrap : TextWrapping.Wrap;
		}

		protected internal void SelectBuffer(object sender, ExecutedEventArgs<object> args)
		{
			Model.SelectBuffer();
		}

		protected internal void InternalGotoSource(object sender, EventArgs args)
		{
			// Every view publishing the shared event reaches this subscriber, so requests from
			// other views are dropped here.
			if (sender == View)
			{
				if (gotoSource != null)
				{
					var eventArgs = args as InternalGotoSourceEventArgs;
					if (eventArgs != null)
					{
						gotoSource(this, Model.PrepareGotoSourceArgs(eventArgs.recordIndex));
					}
				}
			}
		}		

		public void AfterClose()
		{
			if (Closed != null)
			{
				Closed(this, new EventArgs());
			}
		}

		public bool CanClose()
		{
			return true;	
		}
		#endregion

		#region Members
		private TextWrapping wrapMessage = TextWrapping.NoWrap;
		#endregion
	}
}
