using System;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities.Services;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.WorkItems;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Event;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Implements the root screen presenter and therefore the presenter of the plant configurator view. 
    /// </summary>
    /// <remarks>
    /// The screen presenter creates the plant view model and forwards navigation events
    /// to the navigation service.
    /// </remarks>
    public class PlantEditionViewModel : DefaultViewModel<PlantEditionModel>
    {
        
        #region Fields

        /// <summary>
        /// Shared by all instances and taken from the ConfigurationBuilder singleton when this type
        /// is initialized.
        /// </summary>
        protected static readonly IConfigurationBuilder ConfBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;

        private PlantViewModel _PlantViewModel;
        private PlantModel _plantModel;
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the PlantEditionViewModel class.
        /// </summary>
        /// <param name="controller">The single screen controller.</param>
        /// <param name="modelView">The screen model.</param>
        public PlantEditionViewModel(SingleScreenController controller, PlantEditionModel modelView)
            : base(controller, modelView)
        {
            _plantModel = new PlantModel();
            // The plant view model gets OnNavigationRequested as its callback, so its own requests
            // reach the same navigation service as navigation events.
            _PlantViewModel = new PlantViewModel(_plantModel, OnNavigationRequested);

            // Listens for Navigation events of this module; OnNavigate drops those whose arguments
            // are not IScreenChangedEventArgs.
            var navigationEventEnabler =
                new EventEnabler(new IEventPattern[]
                {
                    new EventPattern(
                        EventType.Navigation,
                        "Navigation",
                        OnNavigate,
                        Constants.PSxBuilder_MODULE_NAME,
                        null)
                });

            ApplicationContext.EventManager.Subscribe(navigationEventEnabler);
        }
        #endregion

        #region Event Handling

        private EventEnabler _queryEvent;

        /// <summary>
        /// Navigation event callback.
        /// </summary>
        /// <param name="theEvent"></param>
        /// <param name="theEventContext"></param>
        private void OnNavigate(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Other argument types can arrive on this subscription; they are ignored without
            // error.
            var eventArgs = theEvent.EventArgs as IScreenChangedEventArgs;
            if (eventArgs == null)
                return;

            OnNavigationRequested(eventArgs.ScreenName);
        }
        #endregion

        #region NavigationService

        private void OnNavigationRequested(string targetViewModelName)
        {
            // This view model is passed as sender; the target is identified only by its screen
            // name.
            NavigationService.Instance.OnNavigationRequested(this, new NavigationRequestedEventArgs(targetViewModelName));
        }

        #endregion

        #region ViewModels

        public PlantViewModel PlantViewModelInstance { get { return _PlantViewModel; } }

        #endregion
    }
}
