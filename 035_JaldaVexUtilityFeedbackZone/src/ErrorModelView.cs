using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using JaldaVex.Business;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Data;
using JaldaVex.Presentation.Views;

namespace JaldaVex.Utility.FeedbackZone
{
    /// <summary>
    /// Defines ErrorModelView class deriving ALVATRO.ToolPattern.Presentation.Data.ModelView
    /// </summary>
    public class ErrorModelView : ModelView
    {
        #region Members declaration
        // Localization provider to manage I18N
        private ILocalizationProvider localizationProvider;
        // Event broker to publish Event contained in feedback buffers
        private IEventBroker eventBroker;
        // Object deriving JaldaVex.Business.IFeedback members
        private IFeedbackProvider errorFeedbackProvider;
        //list of message categories to hide
        private List<string> hiddenCategories;

        /// <summary>
        /// This is set once by Load. A Clear command with a token of zero or more reloads from it.
        /// </summary>
        private IFeedbackBuffer feedbackBuffer;
        private BitmapImage errorImage;
        private BitmapImage warningImage;
        private BitmapImage informationImage;
        private GridRecordDelegate theGridRecordDelegate;
        private GridRecord selectedMessage;
        #endregion

        #region Properties
        /// <summary>
        /// Private collection of Error Feedback.
        /// </summary>
        private ObservableCollection<GridRecord> messageLines;

        /// <summary>
        /// Gets or sets the error message ordered number.
        /// </summary>
        /// <value>The error sequence number.</value>
        public static int ErrorSequenceNumber { get; set; }

        /// <summary>
        /// Number of errors in the feedback
        /// </summary>
        /// <value>The number errors.</value>
        public int numberErrors { get; set; }

        /// <summary>
        /// Number of warnings in the feedback
        /// </summary>
        /// <value>The number warnings.</value>
        public int numberWarnings { get; set; }

        /// <summary>
        /// Number of informational in the feedback
        /// </summary>
        /// <value>The number informations.</value>
        public int numberInformations { get; set; }

        /// <summary>
        /// Gets the hidden categories.
        /// </summary>
        /// <value>The hidden categories.</value>
        public List<string> HiddenCategories
        {
            // This returns the live list, not a copy. A name is added only on a true-to-false
            // toggle, so each appears at most once.
            get { return this.hiddenCategories; }
        }

        /// <summary>
        /// Gets or sets Error Image
        /// </summary>
        public BitmapImage ErrorImage
        {
            get
            {
                // Requires.NotNull rejects an image that was never set. ErrorsVisible reads this
                // getter, so the image must be assigned before errors are toggled.
                Requires.NotNull(
                    this.errorImage,
                    "ErrorImage");
                return this.errorImage;
            }
            set
            {
                this.errorImage = value;
            }
        }

        /// <summary>
        /// Gets or sets Warning Image
        /// </summary>
        public BitmapImage WarningImage
        {
            get
            {
                Requires.NotNull(
                    this.warningImage,
                    "WarningImage");
                return this.warningImage;
            }
            set
            {
                this.warningImage = value;
            }
        }

        /// <summary>
        /// Gets or sets Information Image
        /// </summary>
        public BitmapImage InformationImage
        {
            get
            {
                Requires.NotNull(
                    this.informationImage,
                    "InformationImage");
                return this.informationImage;
            }
            set
            {
                this.informationImage = value;
            }
        }

        /// <summary>
        /// Gets the Number Errors String.
        /// </summary>
        /// <value>The number errors display.</value>
        public string NumberErrors
        {
            get
            {
                string numberOfErrorsMsg;

                // Any failure (missing resource, provider error or bad format) gives null, and the
                // binding then shows nothing instead of throwing. The format is fetched on every
                // read, so it follows the current culture. For example, if the format were "{0}
                // errors" and numberErrors were 3, this would return "3 errors".
                try
                {
                    numberOfErrorsMsg = string.Format(
                        CultureInfo.CurrentCulture,
                        this.localizationProvider.GetString("http://zallanex-electric.com/workbench/localization/FeedbackZoneResources", "NbErrorsMsg", CultureInfo.CurrentCulture),
                        this.numberErrors.ToString(CultureInfo.CurrentCulture));
                }
                catch (Exception)
                {
                    numberOfErrorsMsg = null;
                }

                return numberOfErrorsMsg;
            }
        }

        /// <summary>
        /// Gets the Number Warnings String.
        /// </summary>
        /// <value>The number warnings display.</value>
        public string NumberWarnings
        {
            get
            {
                string numberOfWarningsMsg;

                // As with NumberErrors, any failure here gives null.
                try
                {
                    numberOfWarningsMsg = string.Format(
                        CultureInfo.CurrentCulture,
                        this.localizationProvider.GetString("http://zallanex-electric.com/workbench/localization/FeedbackZoneResources", "NbWarningsMsg", CultureInfo.CurrentCulture),
                        this.numberWarnings.ToString(CultureInfo.CurrentCulture));
                }
                catch (Exception)
                {
                    numberOfWarningsMsg = null;
                }

                return numberOfWarningsMsg;
            }
        }

        /// <summary>
        /// Gets the Number Informations String.
        /// </summary>
        /// <value>The number informations display.</value>
        public string NumberInformations
        {
            get
            {
                string numberOfInformationsMsg;

                // As with NumberErrors, any failure here gives null.
                try
                {
                    numberOfInformationsMsg = string.Format(
                        CultureInfo.CurrentCulture,
                        this.localizationProvider.GetString("http://zallanex-electric.com/workbench/localization/FeedbackZoneResources", "NbInfosMsg", CultureInfo.CurrentCulture),
                        this.numberInformations.ToString(CultureInfo.CurrentCulture));
                }
                catch (Exception)
                {
                    numberOfInformationsMsg = null;
                }

                return numberOfInformationsMsg;
            }
        }

        private bool errorsVisible = true;

        /// <summary>
        /// Gets or sets the Property Errors Visible.
        /// </summary>
        public bool ErrorsVisible
        {
            get
            {
                return this.errorsVisible;
            }
            set
            {
                // Setting the same value does nothing. ErrorImage is read first, so it must be
                // set. HiddenCategories changes only after ForceGridReload, so moving that update
                // changes what the reload sees.
                if (value != this.errorsVisible)
                {
                    ErrorComparisonCondition.SetCategoryVisible(this.ErrorImage, value);
                    this.errorsVisible = value;
                    this.OnPropertyChanged("ErrorsVisible");
                    this.ForceGridReload();

                    if (value)
                    {
                        this.hiddenCategories.Remove(FeedbackZoneConstants.ErrorCategory);
                    }
                    else
                    {
                        this.hiddenCategories.Add(FeedbackZoneConstants.ErrorCategory);
                    }
                }
            }
        }

        private bool warningsVisible = true;

        /// <summary>
        /// Gets or sets the Property Warnings Visible.
        /// </summary>
        public bool WarningsVisible
        {
            get
            {
                return this.warningsVisible;
            }
            set
            {
                // This follows the same order as ErrorsVisible. WarningImage must be set before
                // the toggle.
                if (value != this.warningsVisible)
                {
                    ErrorComparisonCondition.SetCategoryVisible(this.WarningImage, value);
                    this.warningsVisible = value;
                    this.OnPropertyChanged("WarningsVisible");
                    this.ForceGridReload();

                    if (value)
                    {
                        this.hiddenCategories.Remove(FeedbackZoneConstants.WarningCategory);
                    }
                    else
                    {
                        this.hiddenCategories.Add(FeedbackZoneConstants.WarningCategory);
                    }
                }
            }
        }

        private bool informationsVisible = true;

        /// <summary>
        /// Gets or sets the Property Informations Visible.
        /// </summary>
        public bool InformationsVisible
        {
            get
            {
                return this.informationsVisible;
            }
            set
            {
                // This follows the same order as ErrorsVisible. InformationImage must be set
                // before the toggle.
                if (value != this.informationsVisible)
                {
                    ErrorComparisonCondition.SetCategoryVisible(this.InformationImage, value);
                    this.informationsVisible = value;
                    this.OnPropertyChanged("InformationsVisible");
                    this.ForceGridReload();

                    if (value)
                    {
                        this.hiddenCategories.Remove(FeedbackZoneConstants.InformationCategory);
                    }
                    else
                    {
                        this.hiddenCategories.Add(FeedbackZoneConstants.InformationCategory);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the grid record delegate.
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

        private string searchText = string.Empty;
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
        /// Gets or Sets the Message Lines.
        /// </summary>
        /// <value>The message lines.</value>
        public ObservableCollection<GridRecord> MessageLines
        {
            get
            {
                return this.messageLines;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorModelView"/> class.
        /// </summary>
        /// <param name="eventBroker">The event broker.</param>
        /// <param name="localizationProvider">The localization provider.</param>
        /// <exception cref="ArgumentNullException">if <i>eventBroker</i> is passed null</exception>
        /// <exception cref="ArgumentNullException">if <i>localizationProvider</i> is passed null</exception>
        public ErrorModelView(IEventBroker eventBroker, ILocalizationProvider localizationProvider)
        {
            Requires.NotNull<IEventBroker>(eventBroker, "event broker");
            Requires.NotNull<ILocalizationProvider>(localizationProvider, "localizationProvider");
            this.eventBroker = eventBroker;
            this.localizationProvider = localizationProvider;
            // ErrorSequenceNumber is static. Building any ErrorModelView, or any reset of
            // counters, sets it back to 1 for every instance.
            ErrorModelView.ErrorSequenceNumber = 1;
            this.messageLines = new ObservableCollection<GridRecord>();
            this.hiddenCategories = new List<string>();

            // The provider holds this handler and keeps the object reachable while the provider
            // lives. This class never detaches it.
            localizationProvider.CultureChanged += new EventHandler(this.OnLocalizationProviderCultureChanged);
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

            // Ensure feedbackProvider's buffer contains only one element
            if (feedbackProvider.Buffers == null || feedbackProvider.Buffers.Count != 1)
            {
                // Exactly one buffer is required. Zero, or two or more, throw with the same
                // message.
                throw new ArgumentException(Messages.InitializingErrorModelViewWithEmptyFeedbackProvider);
            }

            // Load may succeed only once per instance.
            if (this.errorFeedbackProvider != null)
            {
                throw new ArgumentException(Messages.CannotReinitializeFeedbackProvider);
            }

            // Affect ErrorFeedbackProvider
            this.errorFeedbackProvider = feedbackProvider;

            // Get The feedbackBuffer
            string bufferName = new List<string>(feedbackProvider.Buffers.Keys)[0];
            // With exactly one key, index 0 is that buffer's name.
            IFeedbackBuffer selectedFeedbackBuffer = feedbackProvider.Buffers[bufferName];

            // Populates messages of the first Feedback buffer
            this.LoadMessages(selectedFeedbackBuffer);
            this.feedbackBuffer = selectedFeedbackBuffer;
            // This view only subscribes. It registers no publisher, so it sends no commands to its
            // buffer.
            this.eventBroker.RegisterSubscriber(selectedFeedbackBuffer.OutputEventName, this.OnNewTrace);
        }

        /// <summary>
        /// Handles new traces published by a FeedBackBuffer.
        /// </summary>
        /// <param name="sender"> An object containing the sender.</param>
        /// <param name="e"> The System.EventArgs Object to retrieve arguments passed by the event's sender. Must be an JaldaVex.Business.FeedbackEventArgs instance.</param>
        /// <exception cref="ArgumentException">if <i>e</i> does not derive <see cref="JaldaVex.Business.FeedbackEventArgs"/></exception>
        public void OnNewTrace(object sender, EventArgs e)
        {
            FeedbackEventArgs feedbackEventArgs = e as FeedbackEventArgs;
            if (feedbackEventArgs == null)
            {
                throw new ArgumentException(Messages.EventArgsForOnNewTraceMustImplementFeedbackEventArgs);
            }

            Dispatcher uiDispatcher = UIDispatcher.Current;
            if (uiDispatcher.CheckAccess())
            {
                switch (feedbackEventArgs.Command)
                {
                    case FeedbackCommand.PUT:
                        try
                        {
                            //this method is called, instead of only new GridRecord, in order to let the opportunity to override it for particular need
                            this.MessageLines.Add(
                                this.theGridRecordDelegate(
                                    feedbackEventArgs.Category,
                                    feedbackEventArgs.Message,
                                    feedbackEventArgs.Context,
                                    feedbackEventArgs.Token));

                            // Counters are updated after the line is added. An unknown category
                            // makes incrementCounters throw, and the catch logs and rethrows with
                            // the line still in the list.
                            this.SelectedMessage = this.MessageLines.ElementAt(this.MessageLines.Count - 1);

                            // Increments Number of Error/Warning/Info and set Properties
                            this.incrementCounters(feedbackEventArgs.Category);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(Messages.Error, 0, Messages.UnknownFeedbackBuffer, string.Empty, ex);
                            throw;
                        }

                        break;

                    case FeedbackCommand.CLEAR:
                        // A token of zero or more reloads and recounts what the buffer still
                        // holds. A negative token empties the lines and zeroes the counters
                        // without reading the buffer.
                        if (feedbackEventArgs.Token >= 0)
                        {
                            this.LoadMessages(this.feedbackBuffer);
                        }
                        else // Clear all element
                        {
                            this.MessageLines.Clear();
                            this.resetCounters();
                        }
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // The call is queued onto the UI thread so the bound collection and counters
                // change only there.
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
            // recordIndex is a position, not a Token. They match after LoadMessages until a trace
            // is appended.
            return new GotoSourceEventArgs(
                this.MessageLines[recordIndex].GetRawMessage(),
                this.MessageLines[recordIndex].Context,
                this.MessageLines[recordIndex].Token);
        }

        /// <summary>
        /// Notify binding to force grid reloading.
        /// </summary>
        private void ForceGridReload()
        {
            // Every row is removed and re-added within the same collection instance, so bindings
            // keep it while each row is rebuilt. With 50 lines, this raises 1 reset, 50 adds and
            // two MessageLines property changes.
            ObservableCollection<GridRecord> oldMessageLines = new ObservableCollection<GridRecord>(this.MessageLines);
            this.MessageLines.Clear();

            this.OnPropertyChanged("MessageLines");

            this.MessageLines.AddRange(oldMessageLines);

            this.OnPropertyChanged("MessageLines");
        }

        /// <summary>
        /// Sets the number errors.
        /// </summary>
        /// <param name="value">The value.</param>
        private void setNumberErrors(int value)
        {
            // The change is raised only when the value differs, and under the display property's
            // name, so the text refreshes. Writing numberErrors directly raises nothing.
            if (this.numberErrors != value)
            {
                this.numberErrors = value;
                this.OnPropertyChanged("NumberErrors");
            }
        }

        /// <summary>
        /// Sets the number warnings.
        /// </summary>
        /// <param name="value">The value.</param>
        private void setNumberWarnings(int value)
        {
            // As with setNumberErrors, the change is raised only on a real change, under the
            // display property's name.
            if (this.numberWarnings != value)
            {
                this.numberWarnings = value;
                this.OnPropertyChanged("NumberWarnings");
            }
        }

        /// <summary>
        /// Sets the number informations.
        /// </summary>
        /// <param name="value">The value.</param>
        private void setNumberInformations(int value)
        {
            // As with setNumberErrors, the change is raised only on a real change, under the
            // display property's name.
            if (this.numberInformations != value)
            {
                this.numberInformations = value;
                this.OnPropertyChanged("NumberInformations");
            }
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

            // Lines and counters are reset only after every check passes.
            this.MessageLines.Clear();
            this.resetCounters();

            // Tokens follow buffer order. Three messages get 0, 1 and 2.
            int msgToken = 0;

            GridRecord gridRecord;
            foreach (MessageRecord message in bufferMessages)
            {
                //this method is called, instead of only new GridRecord, in order to let the opportunity to override it for particular need
                gridRecord = this.theGridRecordDelegate(message.Category, message.Message, message.Context, msgToken);
                // If a message has an unknown category, incrementCounters throws here. That leaves
                // the lines and counts of the messages before it.
                this.MessageLines.Add(gridRecord);

                // Increments Number of Error/Warning/Info and set Properties
                this.incrementCounters(message.Category);

                msgToken++;
            }
        }

        /// <summary>
        /// Resets the counters.
        /// </summary>
        private void resetCounters()
        {
            this.setNumberErrors(0);
            this.setNumberWarnings(0);
            this.setNumberInformations(0);
            // This also resets the static sequence number shared by all instances.
            ErrorModelView.ErrorSequenceNumber = 1;
        }

        /// <summary>
        /// Incrementations the counters.
        /// </summary>
        /// <param name="Category">The category.</param>
        /// <exception cref="ArgumentException"></exception>
        private void incrementCounters(string Category)
        {
            // Equals is called on the known category, so a null Category does not fail here and
            // reaches the ArgumentException. For example, two errors and one warning give counts
            // of 2, 1 and 0.
            if (FeedbackCategory.Error.Equals(Category))
            {
                this.setNumberErrors(this.numberErrors + 1);
            }
            else if (FeedbackCategory.Warning.Equals(Category))
            {
                this.setNumberWarnings(this.numberWarnings + 1);
            }
            else if (FeedbackCategory.Information.Equals(Category))
            {
                this.setNumberInformations(this.numberInformations + 1);
            }
            else
            {
                throw new ArgumentException(Messages.ReceivedMessageOfUnknownCategory + Category);
            }
        }

        /// <summary>
        /// Called when [localization provider culture changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private void OnLocalizationProviderCultureChanged(object sender, EventArgs args)
        {
            // Reloads nomber messages in toolbar
            this.OnPropertyChanged("NumberErrors");
            // Raising all three makes bindings read the getters again, which fetch their formats
            // in the new culture.
            this.OnPropertyChanged("NumberWarnings");
            this.OnPropertyChanged("NumberInformations");
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Must be defined outside the class but we do not allow Breaking changes")]
        public delegate GridRecord GridRecordDelegate(string Category, string Message, object Context, int Token);
    }
}
