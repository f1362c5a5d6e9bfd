/*
 * Backs the selection screen with a bindable title, window state and close flag, and keeps the
 * title in step with the product selector. The constructor chooses floating or tabbed state from
 * the application name. It also subscribes to the product selector's notifications through the
 * application's event manager. Each notification re-reads the title from the product selector
 * manager's settings.
 */
using System;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.WorkItems;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.Model;
using JaldaVex.Business;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens;
using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.ViewModel
{
    public class SelectionToolViewModel : NavigationViewModel<SelectionToolModel>
    {
        #region Fields

        /// <summary>
        /// The two values State takes; the constructor chooses between them.
        /// </summary>
        public const string FLOATING_WINDOW = "Floating";
        public const string TABBED_WINDOW = "Tabbed";

        private string _title;
        private string _state;
        private readonly bool _useBuilderWorkbench;
        private bool _allowClose;
        #endregion

        #region Construction/Destruction

        public SelectionToolViewModel(SingleScreenController controller, SelectionToolModel modelView, WorkItem workItem, IBrandInformation appInfo) : base(controller, modelView, workItem)
        {
            _title = "Selection";
            _state = TABBED_WINDOW;
            // This is a prefix test on the application name: any name that begins with the builder
            // title counts. The result is kept for the life of the object.
            _useBuilderWorkbench = appInfo.ApplicationName.StartsWith(Constants.PSX_BUILDER_APPLICATION_TITLE);
            _allowClose = false;
            // Replaces the tabbed default set above, so builder applications float the screen and
            // all others keep it tabbed.
            _state = _useBuilderWorkbench ? FLOATING_WINDOW : TABBED_WINDOW;
            // Only the product selector's notifications (its screen changes) reach the handler;
            // until one arrives the title stays "Selection".
            EventEnabler navigationEvents = new EventEnabler(
            	new EventPattern()
            	{
            		Type = EventType.Notification.ToString(),
            		ModuleName = Constants.ProductSelector_MODULE_NAME,
            		OnEventRaised = OnNavigationEventReceived
            	}
			);
			// Because the subscription is made in the constructor, the title can change as soon as
			// the object exists, even before a view binds to it.
			ApplicationContext.EventManager.Subscribe(navigationEvents);
		}		
		
        #endregion

        #region Public Properties

        /// <summary>
        /// Each setter raises PropertyChanged with its property name so that bound view elements
        /// refresh. Setting the same value raises it again.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; OnPropertyChanged("Title"); }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; OnPropertyChanged("State"); }
        }

        public bool AllowClose
        {
            get { return _allowClose; }
            set { _allowClose = value; OnPropertyChanged("AllowClose"); }
        }
        #endregion
        
        /// <summary>
        /// Neither the event nor its context is read. The catalog settings' selector title is used
        /// when catalog settings are present; otherwise the manager's default title is used.
        /// </summary>
        private void OnNavigationEventReceived(IEvent theEvent, IEventContextEventArgs theEventContext=null)
        {
        	if ( ProductSelectorManager.Instance.CatalogSettings != null )
        	{
	        	Title =	ProductSelectorManager.Instance.CatalogSettings.SelectorTitle;
	        }
	        else
	        {
	        	Title = ProductSelectorManager.Instance.Settings.DefaultTitle;
	        }
	    }
    }
}
