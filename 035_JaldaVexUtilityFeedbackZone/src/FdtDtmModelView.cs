using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using JaldaVex.Business;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Data;

namespace JaldaVex.Utility.FeedbackZone
{
    /// <summary>
    /// Defines FdtDtmModelView class deriving ALVATRO.ToolPattern.Presentation.Data.ModelView
    /// </summary>
    public class FdtDtmModelView : ModelView
    {
        /// <summary>
        /// SelectBuffer registers this event with the broker by the string "bufferInputEvent", so
        /// renaming the event means changing that string too.
        /// </summary>
        public event EventHandler bufferInputEvent;

        #region Members declaration
        // Event broker to publish Event contained in feedback buffers
        private IEventBroker eventBroker;
        // Object deriving JaldaVex.Business.IFeedback members
        private IFeedbackProvider outputFeedbackProvider;
        /// <summary>
        /// This is the buffer this view is subscribed to. It is null until the first SelectBuffer
        /// and changes only when SelectBuffer picks a different buffer.
        /// </summary>
        private IFeedbackBuffer feedbackBuffer;
        private ObservableCollection<string> outputSources;
        private ObservableCollection<GridRecord> messageLines;
        private string currentSource;
        private GridRecord selectedMessage;
        private string searchText = string.Empty;
        private GridRecordDelegate theGridRecordDelegate;
        #endregion

        #region Properties
        /// <summary>
        /// Private collection of Error Feedback buffers.
        /// </summary>
        public ObservableCollection<string> OutputSources
        {
            get
            {
                return this.outputSources;
            }
            private set
            {
                this.outputSources = value;
                this.OnPropertyChanged("OutputSources");
            }
        }

        /// <summary>
        /// Private collection of Error Feedback.
        /// </summary>
        public ObservableCollection<GridRecord> MessageLines
        {
            get
            {
                return this.messageLines;
            }
        }

        /// <summary>
        /// Gets or sets the selected message.
        /// </summary>
        /// <value>The selected message.</value>
        public GridRecord SelectedMessage
        {
            get
            {
                return this.selectedMessage;
            }

            set
            {
                this.selectedMessage = value;
                this.OnPropertyChanged("SelectedMessage");
            }
        }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        public string SearchText
        {
            get
            {
                return this.searchText;
            }

            set
            {
                this.searchText = value;
                this.OnPropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// Gets or Sets the current source.
        /// </summary>
        /// <value>The current source.</value>
        public string CurrentSource
        {
            get
            {
                return this.currentSource;
            }
            set
            {
                // A null or empty name is ignored and the previous source is kept. An unknown name
                // throws before anything is stored. Setting this does not switch buffers;
                // SelectBuffer does that. Load must have run first, because the check reads the
                // provider.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                if (!this.outputFeedbackProvider.Buffers.ContainsKey(value))
                {
                    throw new NullReferenceException(string.Format(CultureInfo.CurrentCulture, Messages.InvalidBufferName0, value));
                }

                this.currentSource = value;

                this.OnPropertyChanged("CurrentSource");
            }
        }

        /// <summary>
        /// Gets or Sets the grid record delegate.
        /// </summary>
        /// <value>The grid record delegate.</value>
        public GridRecordDelegate TheGridRecordDelegate
        {
            get
            {
                return this.theGridRecordDelegate;
            }
            set
            {
                this.theGridRecordDelegate = value;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtDtmModelView"/> class.
        /// </summary>
        /// <param name="eventBroker">The event broker.</param>
        /// <exception cref="ArgumentNullException">if <i>eventBroker</i> is passed null</exception>
        public FdtDtmModelView(IEventBroker eventBroker)
        {
            Requires.NotNull<IEventBroker>(eventBroker, "event broker");
            this.eventBroker = eventBroker;
            // The one collection made here lives as long as the object. Loads clear and refill it
            // rather than replacing it, so bindings to MessageLines keep working.
            this.messageLines = new ObservableCollection<GridRecord>();
        }

        /// <summary>
        /// Load a feedbackprovider.
        /// </summary>
        /// <param name="feedbackProvider">The feedback provider.</param>
        public void Load(IFeedbackProvider feedbackProvider)
        {
            // Ensure feedbackProvider is not null
            if (feedbackProvider == null)
            {
                throw new ArgumentNullException("feedbackProvider");
            }

            // Ensure feedbackProvider's buffer is not null
            if (feedbackProvider.Buffers == null)
            {
                throw new ArgumentException(Messages.InitializingOutputModelViewWithEmptyFeedbackProvider);
            }

            // Ensure that feedbackprovider buffer contains at least one buffer
            if (feedbackProvider.Buffers == null || feedbackProvider.Buffers.Count == 0)
            {
                throw new ArgumentException(Messages.InitializingOutputModelViewWithEmptyFeedbackProvider);
            }

            // Load may succeed only once, and a second call throws even with the same provider.
            // The order after this matters. The provider is stored before RefreshOutputSources
            // reads it. CurrentSource is set before SelectBuffer indexes with it.
            // TheGridRecordDelegate must already be set, or LoadMessages throws.
            if (this.outputFeedbackProvider != null)
            {
                throw new ArgumentException(Messages.CannotReinitializeFeedbackProvider);
            }

            // Affect OutputFeedbackProvider
            this.outputFeedbackProvider = feedbackProvider;

            // Populates the list of Output Sources
            this.RefreshOutputSources();

            // Select first source by default
            this.CurrentSource = this.OutputSources[0];

            // Populates messages of the first Feedback buffer
            this.SelectBuffer();
        }

        /// <summary>
        /// Refreshes the output sources.
        /// </summary>
        public void RefreshOutputSources()
        {
            // The keys are copied into a new collection in dictionary enumeration order, and the
            // property change is raised. Buffers added to the provider later appear only after
            // another call.
            this.OutputSources = new ObservableCollection<string>(new List<string>(this.outputFeedbackProvider.Buffers.Keys));
        }

        /// <summary>
        /// Clears the buffer.
        /// </summary>
        public void ClearBuffer()
        {
            // Invoke bufferInputEvent with command Clear
            if (this.bufferInputEvent != null)
            {
                // The lines shown here are not touched now. They change when a Clear command
                // reaches OnNewTrace, which reloads them from the buffer.
                this.bufferInputEvent(this, new FeedbackEventArgs(FeedbackCommand.CLEAR, FeedbackEventArgs.ClearAllToken));
            }
        }

        /// <summary>
        /// Select messages from the currently selected buffer.
        /// </summary>
        public void SelectBuffer()
        {
            // Selecting the buffer already shown does nothing, so it neither reloads the lines nor
            // registers twice.
            if (this.feedbackBuffer != this.outputFeedbackProvider.Buffers[this.CurrentSource])
            {
                if (this.feedbackBuffer != null)
                {
                    // Unregistering from the old buffer first stops its traces from being appended
                    // to the lines of the new one.
                    this.eventBroker.UnregisterSubscriber(this.feedbackBuffer.OutputEventName, this, "OnNewTrace");
                    this.eventBroker.UnregisterPublisher(this.feedbackBuffer.InputEventName, this, "bufferInputEvent");
                }

                IFeedbackBuffer selectedFeedbackBuffer = this.outputFeedbackProvider.Buffers[this.CurrentSource];
                if (selectedFeedbackBuffer != null)
                {
                    // feedbackBuffer is updated only after LoadMessages returns. The Clear branch
                    // of OnNewTrace reloads from that field.
                    this.LoadMessages(selectedFeedbackBuffer);
                    this.feedbackBuffer = selectedFeedbackBuffer;
                    // The subscriber is registered as a delegate, while the publisher is
                    // registered by event name.
                    this.eventBroker.RegisterSubscriber(selectedFeedbackBuffer.OutputEventName, this.OnNewTrace);
                    this.eventBroker.RegisterPublisher(selectedFeedbackBuffer.InputEventName, this, "bufferInputEvent");
                }
                else
                {
                    Logger.Error("Error", 0, Messages.UnknownFeedbackBuffer, string.Empty, null);
                    throw new Exception(Messages.ErrorUnknownFeedbackBuffer + this.CurrentSource);
                }
            }
        }

        /// <summary>
        /// Handles new traces published by a FeedBackBuffer.
        /// </summary>
        /// <param name="sender"> An object containing the sender.</param>
        /// <param name="e"> The System.EventArgs Object to retrieve arguments passed by the event's sender. Must be an JaldaVex.Business.FeedbackEventArgs instance.</param>
        /// <exception cref="ArgumentException">if e does not derive <see cref="JaldaVex.Business.FeedbackEventArgs"/></exception>
        public void OnNewTrace(object sender, EventArgs e)
        {
            FeedbackEventArgs feedbackEventArgs = e as FeedbackEventArgs;
            if (feedbackEventArgs == null)
            {
                throw new ArgumentException(Messages.EventArgsForOnNewTraceMustImplementFeedbackEventArgs);
            }

            // The broker may raise this on any thread. Off the UI thread, the call is queued with
            // BeginInvoke, so the bound collection is changed only on the dispatcher thread and
            // the publisher does not wait.
            Dispatcher uiDispatcher = UIDispatcher.Current;
            if (uiDispatcher.CheckAccess())
            {
                switch (feedbackEventArgs.Command)
                {
                    case FeedbackCommand.PUT:
                        try
                        {
                            //this method is called, instead of only new GridRecord, in order to let the opportunity to override it for particular need
                            this.MessageLines.Add(this.theGridRecordDelegate(feedbackEventArgs.Category, feedbackEventArgs.Message, feedbackEventArgs.Context, feedbackEventArgs.Token));
                            // Selecting the last line makes the view follow the newest message.
                            // Appended lines keep the token from the event, not their position.
                            this.SelectedMessage = this.MessageLines.ElementAt(this.MessageLines.Count - 1);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Error", 0, Messages.UnknownFeedbackBuffer, string.Empty, ex);
                            // On the queued path, the rethrown exception surfaces on the
                            // dispatcher thread, not in the publisher.
                            throw;
                        }

                        break;

                    case FeedbackCommand.CLEAR:
                        // Every Clear, whatever its token, reloads what the buffer still holds
                        // rather than simply emptying the list.
                        this.LoadMessages(this.feedbackBuffer);
                        break;

                    default:
                        break;
                }
            }
            else
            {
                uiDispatcher.BeginInvoke(new Action<object, EventArgs>(this.OnNewTrace), sender, e);
            }
        }

        /// <summary>
        /// Prepares the goto source EventArgs to share.
        /// </summary>
        /// <param name="recordIndex">Index of the record.</param>
        /// <returns>Eventargs with category, raw message, context and token</returns>
        /// <remarks>Must be overriden for different implementation</remarks>
        public virtual EventArgs PrepareGotoSourceArgs(int recordIndex)
        {
            // recordIndex is a position in MessageLines, and a position out of range throws. After
            // LoadMessages, position and Token are equal until a trace is appended.
            return new GotoSourceEventArgs(
                this.MessageLines[recordIndex].GetRawMessage(),
                this.MessageLines[recordIndex].Context,
                this.MessageLines[recordIndex].Token);
        }

        /// <summary>
        /// Loads the messages from the specified buffer.
        /// </summary>
        /// <param name="buffer"> The buffer to be loaded.</param>
        private void LoadMessages(IFeedbackBuffer buffer)
        {
            // Ensure buffer is not null
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            IList<MessageRecord> bufferMessages = buffer.GetMessages();

            // Ensure bufferMessages is not null
            if (bufferMessages == null)
            {
                throw new ArgumentNullException("buffer", "bufferMessages");
            }

            // Ensure theGridRecordDelegate is not null
            if (this.theGridRecordDelegate == null)
            {
                throw new Exception(Messages.ErrorLoadingMessagesWhileGridRecordDelegateIsNull);
            }

            // The list is cleared only after every check passes, so a failed load leaves the
            // current lines in place.
            this.MessageLines.Clear();

            // Tokens number the messages by their place in the buffer. With three messages, they
            // are 0, 1 and 2.
            int i = 0;
            foreach (MessageRecord message in bufferMessages)
            {
                //this method is called, instead of only new GridRecord, in order to let the opportunity to override it for particular need
                this.MessageLines.Add(this.theGridRecordDelegate(message.Category, message.Message, message.Context, i));
                i++;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Delegate must be defined outside the class, Not fixed as it is a breaking change")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
        public delegate GridRecord GridRecordDelegate(string Category, string Message, object Context, int Token);
    }
}
