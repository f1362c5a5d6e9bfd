/*
 * Drives the product selector's screen navigation with a Stateless state machine. Action events
 * from the module's event manager are mapped to triggers, and each state's entry action swaps the
 * view model shown in DisplayedViewModel and raises a navigation notification. Three child view
 * models are created once in Init and reused. The selector view model holds the profile being
 * edited and is reset or discarded on exit. A single shared notification event object gets the new
 * screen name written into it before each raise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.Resources;
using JaldaVex.Business;
using Stateless;
using System.Windows;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens {
  public class ProductSelectorViewModel : ViewModelBase<SelectorSettings,Profile,SingleScreenController> {
    public const string PROFILE_EDITION_SCREEN = "ProfileEdition";
    public const string PROFILE_SELECTION_SCREEN = "ProfileSelection";
    public const string CATALOG_SELECTION_SCREEN = "CatalogSelection";
    /// <summary>
    /// Child view models are typed as IViewModelBase but cast to their concrete classes where used,
    /// so they must keep the types assigned in Init.
    /// </summary>
    private IViewModelBase _selectorViewModel;
    private IViewModelBase _profileSelectionViewModel;
    private IViewModelBase _catalogSelectionViewModel;
    private IViewModelBase _displayedViewModel;
    private bool _applyModifications;

    // Creation of the screen changed event
    private readonly Event _screenChangedNotificationEvent = new Event {
      Type = EventType.Notification,
      ModuleName = Constants.ProductSelector_MODULE_NAME,
      Family = "Navigation",
      EventArgs = new ScreenChangedEventArgs(),
    };

    // State machine
    public enum ScreenState {
      HOME,
      PROFILE_SELECTION,
      CATALOG_SELECTION,
      EDIT_PROFILE,
      /// <summary>
      /// Entered only through the parameterised tab change trigger, which carries the target tab
      /// name.
      /// </summary>
      EDIT_PROFILE_TAB_CHANGE,
      EXIT
    }

    /// <summary>
    /// APPLY, CANCEL and EXIT all lead to the EXIT state; they differ only in the
    /// _applyModifications flag set before firing.
    /// </summary>
    public enum ScreenTrigger {
      GO_TO_HOME,
      GO_TO_CATALOG_SELECTION,
      GO_TO_PROFILE_SELECTION,
      GO_TO_PROFILE_EDITION,
      CHANGE_NAVIGATION_TAB,
      EXIT,
      APPLY,
      CANCEL
    }

    private StateMachine<ScreenState, ScreenTrigger> _stateMachine;
    /// <summary>
    /// Typed wrapper for CHANGE_NAVIGATION_TAB so the tab name string reaches the OnEntryFrom
    /// handler of EDIT_PROFILE_TAB_CHANGE.
    /// </summary>
    private StateMachine<ScreenState, ScreenTrigger>.TriggerWithParameters<string> _changeNavigationTabTrigger;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ProductSelectorViewModel(SingleScreenController controller, ProfileModel modelView)
      : base(controller, modelView) {

      Init();
    }

    /// <summary>
    /// Builder workbench mode is chosen when the application name starts with the PSx builder
    /// title. In that mode the selector is collapsed except on the catalog selection and profile
    /// edition screens; the other constructor leaves the flag false, so the selector stays visible.
    /// </summary>
    public ProductSelectorViewModel(SingleScreenController controller, ProfileModel modelView, WorkItem workItem, IBrandInformation appInfo)
      : base(controller, modelView, workItem) {
      _useBuilderWorkbench = appInfo.ApplicationName.StartsWith(Constants.PSX_BUILDER_APPLICATION_TITLE);

      Init();
    }

    private void Init() {

      // Marks the shared selector settings as stand-alone before any child view model is created.
      ProductSelectorManager.Instance.Settings.IsStandAlone = true;

      // creation of the view model
      _selectorViewModel = new SelectorViewModel();
      _profileSelectionViewModel = new ProfileSelectionViewModel(new ProfileListModel());
      _catalogSelectionViewModel = new CatalogSelectionViewModel();

      // Configuration of the State machine
      _stateMachine = new StateMachine<ScreenState, ScreenTrigger>(ScreenState.HOME);

      // GO_TO_HOME is a reentry, so firing it while already in HOME runs GoToHome again. The
      // initial Fire at the end of Init relies on this, since the machine starts in HOME without
      // running its entry action.
      _stateMachine.Configure(ScreenState.HOME)
        .OnEntry(GoToHome)
        .Permit(ScreenTrigger.EXIT, ScreenState.EXIT)
        .PermitReentry(ScreenTrigger.GO_TO_HOME)
        .Permit(ScreenTrigger.GO_TO_CATALOG_SELECTION, ScreenState.CATALOG_SELECTION)
        .Permit(ScreenTrigger.GO_TO_PROFILE_SELECTION, ScreenState.PROFILE_SELECTION)
      .Permit(ScreenTrigger.GO_TO_PROFILE_EDITION, ScreenState.EDIT_PROFILE);

      // Only catalog selection, profile edition and exit are permitted here; Stateless rejects any
      // other trigger as unhandled.
      _stateMachine.Configure(ScreenState.PROFILE_SELECTION)
        .OnEntry(GoToProfileSelection)
        .Permit(ScreenTrigger.EXIT, ScreenState.EXIT)
        .Permit(ScreenTrigger.GO_TO_CATALOG_SELECTION, ScreenState.CATALOG_SELECTION)
        .Permit(ScreenTrigger.GO_TO_PROFILE_EDITION, ScreenState.EDIT_PROFILE);

      // Leaving catalog selection creates an empty profile and hands the manager's profile to the
      // selector view model before the next state's entry action runs.
      _stateMachine.Configure(ScreenState.CATALOG_SELECTION)
        .OnEntry(GoToCatalogSelection)
        .OnExit(ExitCatalogSelection)
        .Permit(ScreenTrigger.EXIT, ScreenState.EXIT)
        .Permit(ScreenTrigger.GO_TO_PROFILE_EDITION, ScreenState.EDIT_PROFILE);

      // Every way out of profile edition lands in EXIT; ExitSelector learns which trigger fired
      // only through _applyModifications.
      _stateMachine.Configure(ScreenState.EDIT_PROFILE)
        .OnEntry(GoToProfileEdition)
        .Permit(ScreenTrigger.GO_TO_HOME, ScreenState.HOME)
        .Permit(ScreenTrigger.CHANGE_NAVIGATION_TAB, ScreenState.EDIT_PROFILE_TAB_CHANGE)
        .Permit(ScreenTrigger.EXIT, ScreenState.EXIT)
        .Permit(ScreenTrigger.APPLY, ScreenState.EXIT)
        .Permit(ScreenTrigger.CANCEL, ScreenState.EXIT);

      _changeNavigationTabTrigger = _stateMachine.SetTriggerParameters<string>(ScreenTrigger.CHANGE_NAVIGATION_TAB);

      // As a substate, the tab change state also accepts the triggers permitted on EDIT_PROFILE,
      // such as APPLY and CANCEL; GO_TO_PROFILE_EDITION returns to the plain edition state.
      _stateMachine.Configure(ScreenState.EDIT_PROFILE_TAB_CHANGE)
        .SubstateOf(ScreenState.EDIT_PROFILE)
        .OnEntryFrom(_changeNavigationTabTrigger, (screenName) => ChangeNavigationTab(screenName))
        .Permit(ScreenTrigger.GO_TO_PROFILE_EDITION, ScreenState.EDIT_PROFILE);

      // EXIT is transient: its entry action fires GO_TO_HOME itself, so after an exit the machine
      // ends back in HOME.
      _stateMachine.Configure(ScreenState.EXIT)
        .OnEntry(ExitSelector)
        .Permit(ScreenTrigger.GO_TO_HOME, ScreenState.HOME);

      // Subscription to the navigation events
      var subs = new EventEnabler(new EventPattern {
        Type = EventType.Action.ToString(),
        ModuleName = Constants.ProductSelector_MODULE_NAME,
        OnEventRaised = OnNavigationEventReceived
      });
      // Subscribes to this module's action events before the first trigger, so navigation requests
      // are handled from the start.
      ApplicationContext.EventManager.Subscribe(subs);

      // At the begining we are in the home state
      _stateMachine.Fire(ScreenTrigger.GO_TO_HOME);

      // Initial visibility is collapsed in builder workbench mode and visible otherwise.
      IsVisible = _useBuilderWorkbench ? Visibility.Collapsed : Visibility.Visible;
    }
    /// <summary>
    /// Turns an action event's Family into a trigger; a null event is ignored, and "Home" or any
    /// unknown family goes home.
    /// </summary>
    private void OnNavigationEventReceived(IEvent theEvent, IEventContextEventArgs theEventContext = null) {
      if(null == theEvent)
        return;

      switch(theEvent.Family) {
        case "Home":
        default:
          _stateMachine.Fire(ScreenTrigger.GO_TO_HOME);
          break;
        case "Exit":
          _applyModifications = false;
          _stateMachine.Fire(ScreenTrigger.EXIT);
          break;
        // The edition and catalog screen names map to their own triggers. Every other name,
        // including ProfileSelection, is passed as a tab name to the tab change trigger.
        case "GoTo":
          var screenChangedEventArgs = theEvent.EventArgs as IScreenChangedEventArgs;
          // Fail safe, if there's a problem with the navigation event go to home
          if(null == screenChangedEventArgs) {
            _stateMachine.Fire(ScreenTrigger.GO_TO_HOME);
            break;
          }
          switch(screenChangedEventArgs.ScreenName) {
            case PROFILE_EDITION_SCREEN:
              _stateMachine.Fire(ScreenTrigger.GO_TO_PROFILE_EDITION);
              break;
            case CATALOG_SELECTION_SCREEN:
              _stateMachine.Fire(ScreenTrigger.GO_TO_CATALOG_SELECTION);
              break;
            default:
              _stateMachine.Fire(_changeNavigationTabTrigger, screenChangedEventArgs.ScreenName);
              break;
          }
          break;
        // Apply leaves the editor only when the profile passes CheckProfile; on failure the state
        // stays put. In both cases the selector settings are replaced by the defaults.
        case "Apply":
          var selectorVm = (SelectorViewModel)_selectorViewModel;
          if(CheckProfile(selectorVm.Profile)) {
            _applyModifications = true;
            _stateMachine.Fire(ScreenTrigger.APPLY);
          }
          ProductSelectorManager.Instance.Settings = ProductSelectorManager.Instance.GetDefaultSettings();
          break;
        // Clearing the apply flag first makes ExitSelector drop the profile; default settings are
        // then restored.
        case "Cancel":
          _applyModifications = false;
          _stateMachine.Fire(ScreenTrigger.CANCEL);
          ProductSelectorManager.Instance.Settings = ProductSelectorManager.Instance.GetDefaultSettings();
          break;
      }
    }

    /// <summary>
    /// Raises a "Home" notification and then a "ProfileSelection" one through GoToProfileSelection,
    /// while the machine itself stays in HOME.
    /// </summary>
    private void GoToHome() {
      if(_useBuilderWorkbench) IsVisible = Visibility.Collapsed;

      SendNavigationNotificationEvent("Home");
      GoToProfileSelection();
    }


    /// <summary>
    /// The bool from ChangeSelectorTab is not checked, so the tab name is announced even if the tab
    /// did not change.
    /// </summary>
    private void ChangeNavigationTab(string screenName) {
      ChangeSelectorTab(screenName);
      var eventParameters = (ScreenChangedEventArgs)_screenChangedNotificationEvent.EventArgs;
      eventParameters.ScreenName = screenName;
      ApplicationContext.EventManager.Raise(_screenChangedNotificationEvent);
    }

    /// <summary>
    /// On apply the selector view model is reset; on exit or cancel the manager's current profile
    /// is set to null instead. Afterwards an "Exit" notification is raised and GO_TO_HOME sends the
    /// machine back to HOME.
    /// </summary>
    private void ExitSelector() {
      if(_applyModifications) {
        var selectorVm = (SelectorViewModel)_selectorViewModel;
        selectorVm.Reset();
      }
      else {
        ProductSelectorManager.Instance.Profile = null;
      }
      
      if(_useBuilderWorkbench) IsVisible = Visibility.Collapsed;

      SendNavigationNotificationEvent("Exit");
      _stateMachine.Fire(ScreenTrigger.GO_TO_HOME);
    }

    /// <summary>
    /// Edits whatever profile the manager holds at that moment, such as the one picked up when
    /// leaving catalog selection.
    /// </summary>
    private void GoToProfileEdition() {
      var catalogSelectionVm = (CatalogSelectionViewModel)_catalogSelectionViewModel;
    
      var selectorVm = (SelectorViewModel)_selectorViewModel;
      selectorVm.Profile = ProductSelectorManager.Instance.Profile;
      DisplayedViewModel = _selectorViewModel;

      if(_useBuilderWorkbench) IsVisible = Visibility.Visible;

      SendNavigationNotificationEvent(PROFILE_EDITION_SCREEN);
    }
    /// <summary>
    /// Runs both on entry to PROFILE_SELECTION and from GoToHome, so the list is updated each time
    /// it is shown.
    /// </summary>
    private void GoToProfileSelection() {
      _profileSelectionViewModel.Update();
      DisplayedViewModel = _profileSelectionViewModel;
      SendNavigationNotificationEvent(PROFILE_SELECTION_SCREEN);
    }
    /// <summary>
    /// Rebuilds the catalog list for the current catalog family on every entry.
    /// </summary>
    private void GoToCatalogSelection() {
      var catalogSelectionVm = (CatalogSelectionViewModel)_catalogSelectionViewModel;
      catalogSelectionVm.RefreshCatalogList();
      DisplayedViewModel = _catalogSelectionViewModel;

      if(_useBuilderWorkbench) IsVisible = Visibility.Visible;

      SendNavigationNotificationEvent(CATALOG_SELECTION_SCREEN);
    }
    private void ExitCatalogSelection() {
      var selectorVm = (SelectorViewModel)_selectorViewModel;
      ProfileManager.Instance.CreateEmptyProfile();
	  if (selectorVm != null)
        selectorVm.Profile = ProductSelectorManager.Instance.Profile;
    }

    /// <summary>
    /// On failure the error messages are joined with CRLF and shown in a message box with the
    /// errors label, then false is returned. For example, errors "A" and "B" become "A\r\nB".
    /// </summary>
    private bool CheckProfile(IProfile profile){
      IEnumerable<string> errors;
      if(!ProfileModel.CheckProfile(profile, out errors)) {
        MessageBox.Show(string.Format(Translations_EN.ProductSelector_SAVE_ERROR, errors.Aggregate((current, next) => current + "\r\n" + next),Translations_EN.ProductSelector_ERRORS));
        return false;
      }
      return true;
    }

    #region Navigation
    /// <summary>
    /// Overwrites ScreenName on the one shared event instance before each Raise, so that object
    /// holds only the most recent screen name.
    /// </summary>
    private void SendNavigationNotificationEvent(string screenName) {
      var screenChangedEventArgs = ((ScreenChangedEventArgs)_screenChangedNotificationEvent.EventArgs);
      screenChangedEventArgs.ScreenName = screenName;
      ApplicationContext.EventManager.Raise(_screenChangedNotificationEvent);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Set only by the four-argument constructor; being readonly, the workbench mode cannot change
    /// after construction.
    /// </summary>
    private readonly bool _useBuilderWorkbench;

    private Visibility _visibility;
    public Visibility IsVisible {
      get { return _visibility; }
      // Raises the change notification on every set, even when the value is unchanged.
      set {
        _visibility = value;
        OnPropertyChanged("IsVisible");
      }
    }

    /// <summary>
    /// Replaced by each screen's entry action with one of the three child view models.
    /// </summary>
    public IViewModelBase DisplayedViewModel {
      get {
        return _displayedViewModel;
      }
      set {
        _displayedViewModel = value;
        OnPropertyChanged("DisplayedViewModel");
      }
    }

    public IViewModelBase CurrentSelectorTabViewModel {
      get {
        var selectorVm = (SelectorViewModel)_selectorViewModel;
        return selectorVm.CurrentTabSelectionViewModel;
      }
    }
    #endregion
    /// <summary>
    /// Forwards the tab name to the selector view model and returns whether it accepted the change;
    /// ChangeNavigationTab uses it too.
    /// </summary>
    public bool ChangeSelectorTab(string tabName) {
      var selectorVm = (SelectorViewModel)_selectorViewModel;
      return selectorVm.ChangeSelectorTab(tabName);
    }
    }
}
