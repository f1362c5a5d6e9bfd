#pragma warning disable 168

namespace JaldaVex.Utility.FeedbackZone
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using ALVATRO.ToolPattern.Controllers;
    using ALVATRO.ToolPattern.Events;
    using ALVATRO.ToolPattern.Logging;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    using JaldaVex.Business;
    using System.Windows.Media.Imaging;

    /// <content>
    /// Viewmodel of Error part of the feedback zone
    /// </content>
    public class ErrorViewModel : ViewModel<IController, ErrorModelView>, ICloseAware
    {
        /// <summary>
        /// Event fired out of the module to perform goto source
        /// </summary>
        public event EventHandler gotoSource;

        /// <summary>
        /// The name of the internal contextual menu event.
        /// </summary>
        public const string InternalContextualMenuEvent = "InternalContextualMenuEvent";

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ErrorViewModel class
        /// </summary>
        /// <param name="screenController">Screen Controller</param>
        /// <param name="model">Model</param>
        /// <param name="eventBroker">Event broker</param>
        public ErrorViewModel(IController screenController, ErrorModelView model, IEventBroker eventBroker)
            : base(screenController, model)
        {
            // This literal must match the InternalGotoSourceEvent name in FdtDtmViewModel, or this
            // view model stops receiving go-to-source requests.
            eventBroker.RegisterSubscriber("InternalGotoSourceEvent", this.InternalGotoSource);
            // Error and output view models publish under the same public event, so a listener
            // cannot tell the two apart by the event name alone.
            eventBroker.RegisterPublisher(FeedbackEvents.GotoSourceEvent, this, "gotoSource");

            this.Initialize();
        }
        #endregion
        
        /// <summary>
        /// Init commands
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            this.Commands.Add("ToggleErrors", CommandModelFactory.Create<object>(this.ToggleErrors));
            this.Commands.Add("ToggleWarnings", CommandModelFactory.Create<object>(this.ToggleWarnings));
            this.Commands.Add("ToggleInformations", CommandModelFactory.Create<object>(this.ToggleInformations));

            UIDispatcher.Current.Invoke(new Action(() => this.SetImage(ref this.errorImage, "pack://application:,,,/JaldaVex.Workbench.Resources;component/Resources/Misc/eventlogError.png_")));
            UIDispatcher.Current.Invoke(new Action(() => this.SetImage(ref this.warningImage, "pack://application:,,,/JaldaVex.Workbench.Resources;component/Resources/Misc/eventLogWarn.png_")));
            UIDispatcher.Current.Invoke(new Action(() => this.SetImage(ref this.informationImage, "pack://application:,,,/JaldaVex.Workbench.Resources;component/Resources/Misc/eventLogInfo.png_")));
        }

        /// <summary>
        /// Show or hide errors
        /// </summary>
        /// <param name="sender">The button sending the command</param>
        /// <param name="args">The Executed Event</param>
        protected void ToggleErrors(object sender, ExecutedEventArgs<object> args)
        {
            // The grid's filtering follows this model flag, and each command flips it.
            this.Model.ErrorsVisible = !this.Model.ErrorsVisible;
        }

        /// <summary>
        /// Show or hide warnings
        /// </summary>
        /// <param name="sender">The button sending the command</param>
        /// <param name="args">The Executed Event</param>
        protected void ToggleWarnings(object sender, ExecutedEventArgs<object> args)
        {
            this.Model.WarningsVisible = !this.Model.WarningsVisible;
        }

        /// <summary>
        /// Show or hide informations
        /// </summary>
        /// <param name="sender">The button sending the command</param>
        /// <param name="args">The Executed Event</param>
        protected void ToggleInformations(object sender, ExecutedEventArgs<object> args)
        {
            this.Model.InformationsVisible = !this.Model.InformationsVisible;
        }

        #region Internal Event Functions
        /// <summary>
        /// Process internal GotoSource event.
        /// </summary>
        /// <param name="sender">the visual control that is sending InternalGotoSourceEvent</param>
        /// <param name="args">args from the visual in the form of InternalGotoSourceEventArgs</param>
        protected internal void InternalGotoSource(object sender, EventArgs args)
        {
            // Only this view's own requests are handled, because the internal event is shared with
            // the output pane.
            if (sender == this.View && this.gotoSource != null)
            {
                InternalGotoSourceEventArgs gotoArgs = args as InternalGotoSourceEventArgs;
                if (gotoArgs != null)
                {
                    this.gotoSource(this, this.Model.PrepareGotoSourceArgs(gotoArgs.recordIndex));
                }
            }
        }
        #endregion

        #region Image Loader
        /// <summary>
        /// Load a Bitmap Image using PackUri
        /// </summary>
        /// <param name="image">BitMapImage attribut to set</param>
        /// <param name="packuri">Pack Uri</param>
        private void SetImage(ref BitmapImage image, string packuri)
        {
            // The image is assigned through ref, so the caller's field itself receives the new
            // BitmapImage.
            image = new BitmapImage(new Uri(packuri, UriKind.Absolute));
        }

        /// <summary>
        /// Error icon
        /// </summary>
        private BitmapImage errorImage = null;

        /// <summary>
        /// Error icon
        /// </summary>
        public BitmapImage ErrorImage
        {
            get
            {
                return this.errorImage;
            }
        }

        /// <summary>
        /// Information icon
        /// </summary>
        private BitmapImage informationImage = null;

        /// <summary>
        /// Information icon
        /// </summary>
        public BitmapImage InformationImage
        {
            get
            {
                return this.informationImage;
            }
        }

        /// <summary>
        /// Warning icon
        /// </summary>
        private BitmapImage warningImage = null;

        /// <summary>
        /// Warning icon
        /// </summary>
        public BitmapImage WarningImage
        {
            get
            {
                return this.warningImage;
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
   
        /// <summary>
        /// Contains all the contextual menu items ordered by position in list
        /// </summary>
        private ObservableCollection<string> menuItems = null;

        /// <summary>
        /// Gets the menu item.
        /// </summary>
        public ObservableCollection<string> MenuItem
        {
            get
            {
                // Nothing shown here fills the menu list, so this property returns null unless
                // another part sets it.
                return this.menuItems;
            }
        }

        /// <summary>
        /// The screen height
        /// </summary>
        private int screenHeight = 300;

        /// <summary>
        /// The screen height
        /// </summary>
        public int ScreenHeight
        {
            get
            {
                return this.screenHeight;
            }

            set
            {
                this.screenHeight = value;

                this.OnPropertyChanged("ScreenHeight");
            }
        }
    }
}
