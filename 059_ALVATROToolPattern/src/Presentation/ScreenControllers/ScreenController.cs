using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Presentation.ScreenControllers
{
    /// <summary>
    /// A controller base class for dealing with screens.
    /// </summary>
    public abstract class ScreenController : Controller
    {
        public ScreenController( WorkItem workItem ) : base(workItem)
        {
            // The conductor comes from the work item once, at construction. The work item must be
            // able to supply an IPresentationConductor.
            this.PresentationConductor = workItem.GetInstance<IPresentationConductor>();
        }

        /// <summary>
        /// the PresentationConductor
        /// </summary>
        protected IPresentationConductor PresentationConductor { get; private set; }
        
        /// <summary>
        ///  Executes a controller. 
        /// </summary>
        public override void Execute() 
        {
            // Configure always runs before Start. Overrides of Execute must keep this order,
            // because Start may rely on configured state.
            this.Configure();

            this.Start();
        }

        /// <summary>
        /// Adds a new screen to the UI.
        /// </summary>
        /// <param name="regionName">
        /// The region name.
        /// </param>
        /// <param name="screenName">
        /// The screen name.
        /// </param>
        /// <returns>
        /// Returns a screen instance.
        /// </returns>
        protected ViewModel AddScreen(string regionName, string screenName)
        {
            // The untyped overload passes IController and ViewModel as the type arguments.
            return this.AddScreen<IController, ViewModel>(regionName, screenName);
        }

        /// <summary>
        /// Adds a new screen to the UI.
        /// </summary>
        /// <typeparam name="TController">
        /// The controller type.
        /// </typeparam>
        /// <param name="regionName">
        /// The region name.
        /// </param>
        /// <param name="screenName">
        /// The screen name.
        /// </param>
        /// <returns>
        /// Returns a screen instance.
        /// </returns>
        protected ViewModel AddScreen<TController>(string regionName, string screenName)
        {
            return this.AddScreen<TController, ViewModel>(regionName, screenName);
        }

        /// <summary>
        /// Adds a new screen to the UI.
        /// </summary>
        /// <typeparam name="TController">
        /// The controller type.
        /// </typeparam>
        /// <typeparam name="TViewModel">
        /// The screen type.
        /// </typeparam>
        /// <param name="regionName">
        /// The screen.
        /// </param>
        /// <param name="screenName">
        /// The screen.
        /// </param>
        /// <returns>
        /// Returns a screen instance.
        /// </returns>
        protected TViewModel AddScreen<TController, TViewModel>(string regionName, string screenName) where TViewModel : ViewModel
        {
            // Screens created by name are added through the virtual AddScreen overload. Subclass
            // overrides therefore see every screen, not only the ones passed in directly.
            TViewModel screen = this.CreateInstance<TController, TViewModel>(screenName);
            
            this.AddScreen(regionName, screen);

            return screen;
        }

        /// <summary>
        /// Adds a new screen to the UI.
        /// </summary>
        /// <param name="regionName">
        /// The region name.
        /// </param>
        /// <param name="screen">
        /// The screen.
        /// </param>
        protected virtual void AddScreen(string regionName, ViewModel screen)
        {
            this.PresentationConductor.AddViewModel(regionName, screen);
        }

        /// <summary>
        /// Removes a screen from UI.
        /// </summary>
        /// <param name="regionName">
        /// The region name.
        /// </param>
        /// <param name="screen">
        /// The screen.
        /// </param>
        protected virtual void RemoveScreen(string regionName, ViewModel screen)
        {
            this.PresentationConductor.RemoveViewModel(regionName, screen);
        }

        /// <summary>
        /// Configures the controller. Called before the Start method.
        /// </summary>
        protected virtual void Configure()
        {
        }

        /// <summary>
        /// Starts the controller.
        /// </summary>
        protected virtual void Start()
        {
        }

        /// <summary>
        /// This method releases the resources used by the <see cref="Controller" /> and optionally releases
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// If <c>true</c>, will release both managed and resources; otherwise false - will only release resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // After disposal the conductor is null, and AddScreen and RemoveScreen would then
            // throw NullReferenceException. A subclass that removes screens in Dispose must do so
            // before calling this base method.
            if ( disposing )
            {
                this.PresentationConductor = null;
            }
        }
    }
}
