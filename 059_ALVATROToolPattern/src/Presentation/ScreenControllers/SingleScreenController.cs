using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Presentation.ScreenControllers
{
    /// <summary>
    /// A controller class for handling a single screen.
    /// </summary>
    public class SingleScreenController : ScreenController
    {
        /// <summary>
        /// RegionName and ScreenName must be set before Execute, because Start reads them.
        /// </summary>
        private string screenName;

        private string regionName;

        private ViewModel screen;

        /// <summary>
        /// Gets or sets the ScreenName.
        /// </summary>
        public string ScreenName
        {
            get { return this.screenName; }
            set { this.screenName = value; }
        }

        /// <summary>
        /// Gets or sets the RegionName.
        /// </summary>
        public string RegionName
        {
            get { return this.regionName; }
            set { this.regionName = value; }
        }

        /// <summary>
        /// Gets or sets the Screen.
        /// </summary>
        protected ViewModel Screen
        {
            get { return this.screen; }
            set { this.screen = value; }
        }

        public SingleScreenController(WorkItem workItem) : base(workItem)
        {
            Requires.NotNull(workItem, "workItem");
        }

        /// <summary>
        /// Starts the controller.
        /// </summary>
        protected override void Start()
        {
            // The screen is added before it is activated, since activation addresses a screen
            // already placed in the region.
            this.screen = this.AddScreen(this.regionName, this.screenName);

            this.PresentationConductor.Activate(this.regionName, this.screen);
        }

        protected override void Dispose(bool disposing)
        {
            // The screen is removed only if the conductor still holds it, so a screen removed
            // elsewhere is not removed twice. This runs before base.Dispose, which clears the
            // conductor.
            if ( disposing && this.screen != null )
            {
                if ( this.PresentationConductor.Contains(this.regionName, this.screen) )
                {
                    this.RemoveScreen(this.regionName, this.screen);
                }
                this.screen = null;
            }

            base.Dispose(disposing);
        }
    }
}
