#pragma warning disable 168

namespace JaldaVex.Utility.FeedbackZone
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using ALVATRO.ToolPattern.Controllers;
    using ALVATRO.ToolPattern.Events;
    using ALVATRO.ToolPattern.Logging;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    using JaldaVex.Business;

    /// <content>
    /// Viewmodel of Output part of the feedback zone
    /// </content>
    public class FdtDtmViewModel : ViewModel<IController, FdtDtmModelView>, ICloseAware
    {
        /// <summary>
        /// Internal event of the message. It fired events out of module to perform goto source.
        /// </summary>
        public event EventHandler gotoSource;

        /// <summary>
        /// The name of the internal goto source event.
        /// </summary>
        public const string InternalGotoSourceEvent = "InternalGotoSourceEvent";

        /// <summary>
        /// Whether the tree must wrap message
        /// </summary>
        private TextWrapping wrapMessage = TextWrapping.NoWrap;

        /// <summary>
        /// Whether the tree must wrap message
        /// </summary>
        public TextWrapping WrapMessage
        {
            get
            {
                return this.wrapMessage;
            }

            set
            {
                this.wrapMessage = value;

                this.OnPropertyChanged("WrapMessage");
            }
        }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the FdtDtmViewModel class
        /// </summary>
        /// <param name="screenController">Screen Controller</param>
        /// <param name="model">Model</param>
        /// <param name="eventBroker">Event broker</param>
        public FdtDtmViewModel(IController screenController, FdtDtmModelView model, IEventBroker eventBroker)
            : base(screenController, model)
        {
            // The internal event is shared by name with other view models. InternalGotoSource acts
            // only when the sender is this view.
            eventBroker.RegisterSubscriber(InternalGotoSourceEvent, this.InternalGotoSource);
            // The gotoSource event is forwarded under the public GotoSourceEvent name so other
            // modules can move to the source.
            eventBroker.RegisterPublisher(FeedbackEvents.GotoSourceEvent, this, "gotoSource");

            // Registration runs before Initialize, which calls InitializeComponent to add the
            // commands.
            this.Initialize();
        }
        #endregion

        /// <summary>
        /// Init commands
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            this.Commands.Add("ClearOutput", CommandModelFactory.Create<object>(this.ClearOutput));
            this.Commands.Add("WrapOutput", CommandModelFactory.Create<object>(this.WrapOutput));
            this.Commands.Add("RefreshBufferList", CommandModelFactory.Create<object>(this.RefreshBufferList));

            this.Commands.Add("SelectBuffer", CommandModelFactory.Create<object>(this.SelectBuffer));
        }

        /// <summary>
        /// Refresh the list of buffers
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="args">event args</param>
        protected void RefreshBufferList(object sender, ExecutedEventArgs<object> args)
        {
            this.Model.RefreshOutputSources();
        }

        /// <summary>
        /// Clear the output panel to start a new session
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="args">event args</param>
        protected void ClearOutput(object sender, ExecutedEventArgs<object> args)
        {
            this.Model.ClearBuffer();
        }

        /// <summary>
        /// Wrap or unwrap text on output trace
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="args">event args</param>
        protected void WrapOutput(object sender, ExecutedEventArgs<object> args)
        {
            // Each call flips between Wrap and NoWrap. Any other TextWrapping value becomes Wrap.
            this.WrapMessage = this.WrapMessage == TextWrapping.Wrap ? TextWrapping.NoWrap : TextWrapping.Wrap;
        }

        /// <summary>
        /// Select a buffer
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="args">The args of executed.</param>
        protected void SelectBuffer(object sender, ExecutedEventArgs<object> args)
        {
            this.Model.SelectBuffer();
        }

        #region Internal Event Functions
        /// <summary>
        /// Process internal GotoSource event.
        /// </summary>
        /// <param name="sender">the visual control that is sending InternalGotoSourceEvent</param>
        /// <param name="args">args from the visual in the form of InternalGotoSourceEventArgs</param>
        protected internal void InternalGotoSource(object sender, EventArgs args)
        {
            // Requests from other views on the same shared event are ignored, and so are requests
            // when nobody listens to gotoSource.
            if (sender == this.View && this.gotoSource != null)
            {
                InternalGotoSourceEventArgs gotoArgs = args as InternalGotoSourceEventArgs;
                // Args of any other type are ignored without an error.
                if (gotoArgs != null)
                {
                    this.gotoSource(this, this.Model.PrepareGotoSourceArgs(gotoArgs.recordIndex));
                }
            }
        }
        #endregion

        #region ICloseAware Members
        /// <summary>
        /// Event fired after the window from this view has been closed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Event fired when the window for this view is closing.
        /// </summary>
        public event EventHandler<CancelEventArgs> Closing;

        /// <summary>
        /// Method to fire the Closed event after the window is closed
        /// </summary>
        public void AfterClose()
        {
            // Fire the Closed event
            if (this.Closed != null)
            {
                this.Closed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Method to determine if the closed operation on this window
        /// can be performed or not.
        /// </summary>
        /// <returns>True if the close operation can be performed. False otherwise.</returns>
        public bool CanClose()
        {
            // Closing is never refused.
            return true;
        }
        #endregion
    }
}
