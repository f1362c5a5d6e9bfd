#pragma warning disable 618
#pragma warning disable 641

namespace JaldaVex.Utility.FeedbackZone
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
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

    /// <content>
    /// Output modelview
    /// </content>
    public class OutputModelView : ModelView
    {
        #region Delegate
        /// <summary>
        /// To exit Workbench assembly elements
        /// </summary>
        /// <param name="Category">category of record</param>
        /// <param name="Message">raw string record</param>
        /// <param name="Context">context of record</param>
        /// <param name="Token">token of record</param>
        /// <returns>the GridRecord related to the formatted record</returns>
        [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Must be defined outside the class, not changed to avoid breaking change")]
        public delegate GridRecord GridRecordDelegate(string Category, string Message, object Context, int Token);
        #endregion

        #region Attributes
        /// <summary>
        /// EventBroker, necessary to send the text messages.
        /// </summary>
        private IEventBroker eventBroker;

        /// <summary>
        /// local copy of the feedback provider
        /// </summary>
        private IFeedbackProvider outputFeedbackProvider = null;

        /// <summary>
        /// Buffer associated to the current source
        /// </summary>
        private IFeedbackBuffer feedbackBuffer = null;

        /// <summary>
        /// Localization provider fo labels
        /// </summary>
        private ILocalizationProvider localizationProvider
        {
            get;
            set;
        }

        /// <summary>
        /// Outputs keys (to get their label with the good culture)
        /// </summary>
        private ObservableCollection<string> keys = null;
        #endregion

        #region properties
        /// <summary>
        /// event when the buffer has been clear
        /// </summary>
        public event EventHandler bufferInputEvent;

        /// <summary>
        /// list of ids of output sources
        /// </summary>
        private ObservableCollection<string> outputSources = null;

        /// <summary>
        /// List of the outputSources available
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
        /// Lines of messages
        /// </summary>
        private ObservableCollection<GridRecord> messageLines = null;

        /// <summary>
        /// List of the messages to show in the output
        /// </summary>
        public ObservableCollection<GridRecord> MessageLines
        {
            get
            {
                return this.messageLines;
            }
        }

        /// <summary>
        /// Selected message
        /// </summary>
        private GridRecord selectedMessage = null;

        /// <summary>
        /// The selected message
        /// </summary>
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
        /// Search Text to select
        /// </summary>
        private string searchText = string.Empty;

        /// <summary>
        /// Searching text set by user
        /// </summary>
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
        /// Current source
        /// </summary>
        private string currentSource = null;

        /// <summary>
        /// Key of the current output source
        /// </summary>
        private string currentKey = null;

        /// <summary>
        /// The current source
        /// </summary>
        public string CurrentSource
        {
            get
            {
                return this.currentSource;
            }

            set
            {
                // An empty or null name is ignored and leaves the current source unchanged, so the
                // setter never throws for it.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // Only display names already listed in OutputSources are accepted, because the key
                // is found by the same position in the keys list.
                if (!this.outputSources.Contains(value))
                {
                    throw new NullReferenceException(string.Format(CultureInfo.CurrentCulture, Messages.InvalidBufferName0, value));
                }

                this.currentSource = value;
                // OutputSources and keys are filled side by side in RefreshOutputSources, so equal
                // indexes give the display name and its buffer key. For example, a name at index 2
                // maps to the key at index 2.
                this.currentKey = this.keys[this.OutputSources.IndexOf(this.currentSource)];

                this.OnPropertyChanged("CurrentSource");
            }
        }

        /// <summary>
        /// Instance of the delegate
        /// </summary>
        private GridRecordDelegate theGridRecordDelegate;

        /// <summary>
        /// The grid Record Delegate
        /// </summary>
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

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the OutputModelView class
        /// </summary>
        /// <param name="localizationProvider">Localization provider</param>
        /// <param name="eventBroker">Event broker</param>
        public OutputModelView(IEventBroker eventBroker, ILocalizationProvider localizationProvider)
        {
            // Both dependencies are checked before anything subscribes, so a failed check leaves
            // no handler attached to the culture event.
            Requires.NotNull(eventBroker, "event broker");
            this.eventBroker = eventBroker;
            Requires.NotNull(localizationProvider, "localization provider");
            this.localizationProvider = localizationProvider;

            // Each culture change rebuilds the localized buffer names. RefreshOutputSources throws
            // until Load has set a provider, so a culture change before Load raises an exception
            // here.
            localizationProvider.CultureChanged += new EventHandler(this.localizationProvider_CultureChanged);

            // MessageLines is created once and never replaced. Later loads clear and refill this
            // same collection so bindings to it stay valid.
            this.messageLines = new ObservableCollection<GridRecord>();
        }
        #endregion

        /// <summary>
        /// Redraw the outputs button to be shown in the correct culture
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">current event</param>
        private void localizationProvider_CultureChanged(object sender, EventArgs e)
        {
            this.RefreshOutputSources();
        }

        /// <summary>
        /// Load the output feedback provider
        /// </summary>
        /// <param name="feedbackProvider">IFeedbackProvider</param>
        public void Load(IFeedbackProvider feedbackProvider)
        {
            if (feedbackProvider == null)
            {
                throw new ArgumentNullException("feedbackProvider");
            }

            if (feedbackProvider.Buffers == null)
            {
                throw new ArgumentException(Messages.InitializingOutputModelViewWithEmptyFeedbackProvider);
            }

            // A provider with no buffers is refused, because RefreshOutputSources reads index 0
            // and SelectBuffer needs a key.
            if (feedbackProvider.Buffers == null || feedbackProvider.Buffers.Count == 0)
            {
                throw new ArgumentException(Messages.InitializingOutputModelViewWithEmptyFeedbackProvider);
            }

            // A provider can be loaded only once. A second Load throws instead of replacing the
            // subscriptions.
            if (this.outputFeedbackProvider != null)
            {
                throw new ArgumentException(Messages.CannotReinitializeFeedbackProvider);
            }

            this.outputFeedbackProvider = feedbackProvider;

            // The order matters: the refresh sets currentKey, which SelectBuffer needs to find the
            // buffer.
            this.RefreshOutputSources();
            this.SelectBuffer();
        }

        /// <summary>
        /// Refresh the output sources (after a culture change)
        /// </summary>
        public void RefreshOutputSources()
        {
            // Legacy : Trying to keep the same index after refresh
            int previousIndex = 0;
            // The position of the current name is taken before the list is rebuilt, so after a
            // culture change the same buffer stays selected under its new display name.
            if (!string.IsNullOrEmpty(currentSource))
            {
                previousIndex = this.outputSources.IndexOf(currentSource);
            }

            if (this.outputFeedbackProvider == null)
            {
                throw new NullReferenceException("feedbackProvider");
            }

            ObservableCollection<string> sources = new ObservableCollection<string>();
            this.keys = new ObservableCollection<string>();

            // Each key gets its localized label in the current culture. A key with no translation
            // is shown as the raw key.
            foreach (string key in this.outputFeedbackProvider.Buffers.Keys)
            {
                string label = this.localizationProvider.GetString("http://zallanex-electric.com/workbench/localization/FeedbackZoneResources", key, CultureInfo.CurrentCulture);

                if (string.IsNullOrEmpty(label))
                {
                    label = key;
                }

                sources.Add(label);

                this.keys.Add(key);
            }

            this.OutputSources = sources;
            // Indexing assumes the buffer count is the same as before the refresh. If the old name
            // is no longer found, IndexOf returns -1 and this indexer throws.
            this.CurrentSource = this.outputSources[previousIndex];
        }

        /// <summary>
        /// Send Message to clear the buffer
        /// </summary>
        public void ClearBuffer()
        {
            // Subscribers are reached through the event broker, which was registered as the
            // publisher for the current buffer's input event. Without a subscriber, nothing is
            // cleared.
            if (this.bufferInputEvent != null)
            {
                // publish the new feedback event
                this.bufferInputEvent(this, new FeedbackEventArgs(FeedbackCommand.CLEAR, FeedbackEventArgs.ClearAllToken));
            }
        }

        /// <summary>
        /// Switch the current model to the selected buffer
        /// </summary>
        public void SelectBuffer()
        {
            if (this.outputFeedbackProvider == null)
            {
                throw new NullReferenceException("feedbackProvider");
            }

            // Check if another buffer was already loaded
            if (this.feedbackBuffer != this.outputFeedbackProvider.Buffers[this.currentKey])
            {
                // Unregister from the current buffer
                if (this.feedbackBuffer != null)
                {
                    // The registrations on the old buffer are removed first, so traces from it no
                    // longer reach this view and clears are no longer sent to it.
                    this.eventBroker.UnregisterSubscriber(this.feedbackBuffer.OutputEventName, this, "OnNewTrace");
                    this.eventBroker.UnregisterPublisher(this.feedbackBuffer.InputEventName, this, "bufferInputEvent");
                }
                
                // Define the new buffer and register
                IFeedbackBuffer newBuffer = this.outputFeedbackProvider.Buffers[this.currentKey];

                if (newBuffer != null)
                {
                    // Messages are loaded before the new registrations. A failed load, for example
                    // with no grid delegate set, leaves the previous buffer field unchanged.
                    this.LoadMessages(newBuffer);
                    this.feedbackBuffer = newBuffer;
                    this.eventBroker.RegisterSubscriber(newBuffer.OutputEventName, this.OnNewTrace);
                    this.eventBroker.RegisterPublisher(newBuffer.InputEventName, this, "bufferInputEvent");
                }
                else
                {
                    Logger.Error(Messages.Error, 0u, Messages.UnknownFeedbackBuffer, string.Empty, null);
                    throw new Exception(Messages.ErrorUnknownFeedbackBuffer + this.currentSource);
                }
            }
        }

        /// <summary>
        /// Event receiving the new traces
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event arguments</param>
        public void OnNewTrace(object sender, EventArgs e)
        {
            FeedbackEventArgs feedbacks = e as FeedbackEventArgs;

            if (feedbacks == null)
            {
                throw new ArgumentException(Messages.EventArgsForOnNewTraceMustImplementFeedbackEventArgs);
            }

            // Traces can arrive on any thread. Changes to MessageLines have to run on the UI
            // dispatcher because the collection is bound to the view.
            Dispatcher dispatcher = UIDispatcher.Current;

            if (dispatcher.CheckAccess())
            {
                switch (feedbacks.Command)
                {
                    case FeedbackCommand.PUT:
                        try
                        {
                            // Live records carry the token given by the sender, while LoadMessages
                            // numbers tokens by position. A null delegate throws here and the
                            // error is logged before it is rethrown.
                            this.MessageLines.Add(this.theGridRecordDelegate(feedbacks.Category, feedbacks.Message, feedbacks.Context, feedbacks.Token));

                            // The newest line is selected so the view follows incoming output.
                            this.SelectedMessage = this.MessageLines.Count > 0 ? this.MessageLines.Last() : null;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(Messages.Error, 0u, Messages.UnknownFeedbackBuffer, string.Empty, ex);

                            throw;
                        }

                        break;

                    case FeedbackCommand.CLEAR:
                        // A clear is handled by reloading from the buffer, so the pane shows
                        // whatever the buffer still holds.
                        this.LoadMessages(this.feedbackBuffer);
                        break;
                }
            }
            else
            {
                // The call is queued to run again on the UI thread and is handled there.
                dispatcher.BeginInvoke(new Action<object, EventArgs>(this.OnNewTrace), sender, e);
            }
        }

        /// <summary>
        /// Prepare the goToSource event. Release this class from the workbench and error reporting applications
        /// </summary>
        /// <param name="recordIndex">The selected record</param>
        /// <returns>goToSource args</returns>
        public virtual EventArgs PrepareGotoSourceArgs(int recordIndex)
        {
            // recordIndex must be a valid position in MessageLines, or the indexer throws.
            return new GotoSourceEventArgs(this.MessageLines[recordIndex].GetRawMessage(), this.MessageLines[recordIndex].Context, this.MessageLines[recordIndex].Token);
        }

        /// <summary>
        /// Load trace from a buffer
        /// </summary>
        /// <param name="buffer">Buffer</param>
        private void LoadMessages(IFeedbackBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            IList<MessageRecord> bufferMessages = buffer.GetMessages();

            if (bufferMessages == null)
            {
                throw new ArgumentNullException("buffer", "bufferMessages");
            }

            if (this.theGridRecordDelegate == null)
            {
                throw new Exception(Messages.ErrorLoadingMessagesWhileGridRecordDelegateIsNull);
            }

            // The list is cleared before the records are added, so reloading never duplicates
            // lines.
            this.MessageLines.Clear();

            // Tokens are positions in the buffer, starting at 0, so the first record gets 0 and
            // the third gets 2.
            int token = 0;
            foreach (MessageRecord record in bufferMessages)
            {
                this.MessageLines.Add(this.theGridRecordDelegate(record.Category, record.Message, record.Context, token));
                ++token;
            }
        }
    }
}
