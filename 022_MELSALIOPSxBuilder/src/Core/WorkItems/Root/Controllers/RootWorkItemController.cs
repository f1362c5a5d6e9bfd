/*
 * Runs the root work item of the builder tool. When the application name marks it as the builder
 * workbench, it starts the selector, project management, configuration and quotation modules,
 * opens a view port in the shell and wires the New, Open, Save and Save As toolbar commands to the
 * business controller. The file commands follow one flow: ask whether to save first, pick a path
 * in a file dialog (a cancel arrives as CancelOperationException), show the navigation popup, run
 * the business call and record the path in CurrentProjectName. Log and clear-log events, builder
 * events and error lists become category-tagged traces raised through _sendToFeedBackZone, which
 * the event broker publishes as SendToError. When the shell closes, the same save prompt can
 * cancel the close, and disposal stops the modules again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Prism.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Common;
using MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Interface.Event;
using MELSALIO.PSxBuilder.Interface.External;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities.Services;
using JaldaVex.Business;
using ALVATRO.Framework.Modularity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Shell;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;
using Event = MELSALIO.Common.Utilities.Event;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{
    public class RootWorkItemController : WorkItemController, IEventSubscriber
    {

        #region Constant

        public static readonly string SaveVariantContract = "http://zallanex-electric.com/workbench/shell/toolbar/saveVariants";
        public const string SaveAsMenuItemContract = "http://zallanex-electric.com/workbench/shell/toolbar";

        #endregion
        #region Attributes

        /// <summary>
        /// Catalog keys of the four modules that Start runs and Dispose stops. Start runs the
        /// selector module first and Dispose stops it last.
        /// </summary>
        private readonly string SelectorManagementModuleId = "http://zallanex-electric.com/2014/modules/MELSALIO.SelectionTool";
        private readonly string ProjectManagementModuleId = "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.ProjectManagement";
        private readonly string ConfigurationModuleId = "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Configuration";
        private readonly string QuotationModuleId = "http://zallanex-electric.com/2014/modules/MELSALIO.PSxBuilder.Quotation";
        /// <summary>
        /// The extension is held without a leading dot. SelectProject adds the dot when it builds
        /// DefaultExt and the filter.
        /// </summary>
        private readonly string PSxBuilderExt = Constants.BUILDER_FILE_EXTENSION;

        /// <summary>
        /// Kept next to the base WorkItem property. Start and Dispose read the module manager
        /// through this field.
        /// </summary>
        private WorkItem workItem;
        private readonly IShell shell;
        /// <summary>
        /// Set only in Start, and only when the shell implements IShellService. While it is null,
        /// no commands are added.
        /// </summary>
        private IViewPort viewPort;

        private IPSxBuilderBusinessController businessController;
        private IEventBroker _eventBroker;

        #region Commands

        /// <summary>
        /// Created in Start from the shell command set and added to the view port. Their handlers
        /// are attached only when the view port was opened.
        /// </summary>
        private AlvatroRoutedCommand _saveCommand;
        private AlvatroRoutedCommand _openCommand;
        private AlvatroRoutedCommand _newCommand;
        private AlvatroRoutedCommand _printCommand;
        private AlvatroRoutedCommand _saveAsCommand;

        #endregion

        #region Event & Trace

        /// <summary>
        /// Subscriptions to the UserLog and ClearLog event families. Both are built in the
        /// constructor but subscribed only for the builder workbench.
        /// </summary>
        private EventEnabler _userlogEvent;
        private EventEnabler _clearlogEvent;

        #endregion
        #endregion

        #region Properties

        private string _CurrentProjectName;
        /// <summary>
        /// Holds the path of the current project file. Save tests it with File.Exists to decide
        /// whether a file dialog is needed. The setter also copies the value to the
        /// IBrandInformation instance resolved from the work item, including when it is assigned on
        /// worker tasks in NewProject, Open and SaveAsProject.
        /// </summary>
        public string CurrentProjectName {
            get { return _CurrentProjectName; }
            set
            {
                _CurrentProjectName = value;
                var _brandInformation = WorkItem.GetInstance<IBrandInformation>();
                _brandInformation.ProjectName = _CurrentProjectName;
            }
        }

        /// <summary>
        /// True when the application name starts with the builder title constant. It gates the
        /// event subscriptions in the constructor, everything in Start after the waiting dialog
        /// lookup, and the unsubscribe in Dispose.
        /// </summary>
        private bool _useBuilderWorkbench;
        #endregion

        #region c'tor

        public RootWorkItemController(IShell shell, WorkItem workItem, IPSxBuilderBusinessController controller, IEventBroker eventBroker, IDialogManager dialogManager, IBrandInformation appInfo)
            : base(workItem)
        {
            // shell, controller and eventBroker are checked here. appInfo is read on a later line
            // without a check, so it must not be null.
            Requires.NotNull(shell, "shell");
            Requires.NotNull(controller, "controller");
            Requires.NotNull(eventBroker, "eventBroker");

            // A name equal to the builder title, or that title followed by more text, sets the
            // flag. A name that has the title anywhere but the start does not.
            _useBuilderWorkbench = appInfo.ApplicationName.StartsWith(Constants.PSX_BUILDER_APPLICATION_TITLE);

            // The pattern routes events of family UserLog to OnUserLogEventReceived.
            _userlogEvent = new EventEnabler(
                             new EventPattern
                             {
                                 Family = "UserLog",
                                 OnEventRaised = OnUserLogEventReceived
                             }
                             );

            _clearlogEvent = new EventEnabler(
                              new EventPattern
                              {
                                  Family = "ClearLog",
                                  OnEventRaised = OnClearLogEventReceived
                              }
                             );

            this.workItem = workItem;
            _eventBroker = eventBroker;
            // The dialog manager is registered with the navigation service in every mode, before
            // the workbench check.
            NavigationService.Instance.RegisterNavigationPopupDialogManager(dialogManager);
            if (_useBuilderWorkbench)
            {
                ApplicationContext.EventManager.Subscribe(_userlogEvent);
                ApplicationContext.EventManager.Subscribe(_clearlogEvent);

                // Publishes _sendToFeedBackZone under the SendToError topic, so each raise of that
                // event reaches the broker's subscribers. The event is named by string here and
                // must match the declaration below.
                eventBroker.RegisterPublisher("SendToError", this, "_sendToFeedBackZone");
                // OnShellClosing is bound to the shell closing topic by its name as a string, so
                // renaming that method breaks the binding.
                eventBroker.RegisterSubscriber("http://zallanex-electric.com/workbench/shell/closing", this, "OnShellClosing");
            }

            this.shell = shell;
            businessController = controller;
        }


        #endregion

        #region JALDAVEX : Console management

        /// <summary>
        /// Feedback channel for the console. Its FeedbackEventArgs carry either a category and a
        /// trace, or the CLEAR command with ClearAllToken. Each raiser checks for null, so nothing
        /// is sent while no handler is attached.
        /// </summary>
        public event EventHandler _sendToFeedBackZone;

        /// <summary>
        /// Ignores the event's content and clears the whole feedback list.
        /// </summary>
        private void OnClearLogEventReceived(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            ClearEventList();
        }

        /// <summary>
        /// Turns a UserLog event into a feedback trace. Null events and events of other families
        /// are dropped here, even though the subscription pattern already filters on family.
        /// </summary>
        private void OnUserLogEventReceived(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            if (theEvent == null)
            {
                return;
            }

            if (theEvent.Family != "UserLog")
            {
                return;
            }

            string category = FeedbackCategory.Information;
            // Any event type other than Information, Warning or Error falls back to Information.
            switch (theEvent.Type)
            {
                case EventType.Information:
                    category = FeedbackCategory.Information;
                    break;
                case EventType.Warning:
                    category = FeedbackCategory.Warning;
                    break;
                case EventType.Error:
                    category = FeedbackCategory.Error;
                    break;
                default:
                    category = FeedbackCategory.Information;
                    break;
            }
            string message = theEvent.Message;
            string trace = FeedbackHelper.BuildTrace(category, message);
            if (_sendToFeedBackZone != null)
            {
                _sendToFeedBackZone(this, new FeedbackEventArgs(category, trace));
            }
        }

        #endregion

        #region Private methods : Non Commands

        /// <summary>
        /// Asks whether to save before going on. Yes runs the Save handler and then continues, No
        /// continues without saving, and Cancel returns false so the caller stops. Any other result
        /// continues. The Save handler catches its own cancellation and errors, so Yes returns true
        /// whatever the outcome of the save.
        /// </summary>
        private bool ContinueAfterSavingPrompt()
        {
            var dialogResult = MessageBox.Show(Translations_EN.CONTINUE_WITHOUT_SAVING, Translations_EN.SAVE_REQUIRED, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (dialogResult == MessageBoxResult.Yes)
            {
                // Null args are passed because the Save handler does not read them.
                SaveCommand_ExecutedEvent(this, null);
                return true;
            }
            if (dialogResult== MessageBoxResult.No)
            {
                return true;
            }
            if (dialogResult == MessageBoxResult.Cancel)
            {
                return false;
            }
            return true;
        }




        #endregion

        #region Event regarding commands

        private void PrintCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
        {
            // Print is always reported as not executable.
            e.CanExecute = false;
        }
        private void PrintCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBox.Show("To be Implemented");
        }

        private void NewCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void NewCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            // The save prompt comes first, and Cancel leaves the current project untouched.
            if (!ContinueAfterSavingPrompt())
            {
                return;
            }
            NewProject();            
        }
        /// <summary>
        /// Shows the popup on the calling thread and hides it in the task's finally block, so the
        /// popup closes even when New fails. Exceptions from the task are caught here and logged as
        /// warnings.
        /// </summary>
        private async void NewProject()
        {
            if (businessController != null)
            {
                NavigationService.Instance.ShowNavigationPopup();
                try
                {
                    // The navigation event, New and the name update run on a thread-pool thread
                    // while the popup is shown.
                    await Task.Run(() =>
                    {
                        try
                        {
                            // Switches to the plant edition screen before the new project is
                            // created.
                            ApplicationContext.EventManager.Raise(new Event(EventType.Navigation,
                                                                            "Navigation",
                                                                            new ScreenChangedEventArgs(Constants.BuilderViewModel_PlantEditionViewModel),
                                                                            Constants.PSxBuilder_MODULE_NAME));
                            businessController.New(null);
                            // The project name becomes the controller's default name. That is not
                            // an existing file path, so the first Save opens a Save dialog.
                            CurrentProjectName = businessController.DefaultProjectName;
                        }
                        finally
                        {
                            NavigationService.Instance.HideNavigationPopup();
                        }
                    });
                }
                catch (Exception ex)
                {
                    ApplicationContext.Logger.Warning("{0}", ex.Message);
                }
            }
        }

        private void SaveCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
        {
                e.CanExecute = true;
        }
        /// <summary>
        /// Runs on the calling thread, unlike Open and Save As. When CurrentProjectName does not
        /// name an existing file, as with a new project's default name, the save becomes a Save As:
        /// the dialog is pre-filled with that name, and closing it throws CancelOperationException,
        /// which ends the command quietly.
        /// </summary>
        private void SaveCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                //// This is the First time we save so it's like a SaveAS
                if (!File.Exists(CurrentProjectName))
                {
                    string filename = SelectProject(DIALOG_BOX.SAVE_DIALOG_BOX);
                    CurrentProjectName = filename;
                }
                NavigationService.Instance.ShowNavigationPopup();
                try
                {
                    businessController.Save(CurrentProjectName);
                }
                finally
                {
                    NavigationService.Instance.HideNavigationPopup();
                }
            }
            catch (CancelOperationException)
            {
                return;
            }
            catch (SEHException)
            {
                // An SEHException is logged as a privilege warning, not with its own message.
                ApplicationContext.Logger.Warning(EventTranslations_EN.WARNING_WRONG_PRIVILEDGES);
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Warning("{0}", ex.Message);
            }
        }

        private void SaveAsCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            SaveAsProject();
        }
        private void SaveAsCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }



        private void OpenCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The file dialog runs before the popup appears. Cancelling, or picking a file that no
        /// longer exists, returns without showing the popup. The navigation event is raised on the
        /// calling thread, and Open then runs on a worker task.
        /// </summary>
        private async void OpenCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            if (!ContinueAfterSavingPrompt())
            {
                return;
            }
            try
            {
                string fileName = SelectProject(DIALOG_BOX.OPEN_DIALOG_BOX);

                NavigationService.Instance.ShowNavigationPopup();
                ApplicationContext.EventManager.Raise(new Event(EventType.Navigation,
                                                                "Navigation",
                                                                new
                                                                    ScreenChangedEventArgs(
                                                                    Constants.
                                                                        BuilderViewModel_PlantEditionViewModel),
                                                                    Constants.PSxBuilder_MODULE_NAME));

                // Awaiting the task lets exceptions from Open reach the catch blocks below after
                // the popup is hidden. CurrentProjectName changes only when Open does not throw.
                await Task.Run(() =>
                {
                    try
                    {
                        businessController.Open(fileName);
                        CurrentProjectName = fileName;
                    }
                    finally
                    {
                        NavigationService.Instance.HideNavigationPopup();
                    }
                });
            }
            catch (CancelOperationException)
            {
                return;
            }
            catch (SEHException)
            {
                ApplicationContext.Logger.Warning(EventTranslations_EN.WARNING_WRONG_PRIVILEDGES);
                return;
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Warning("{0}", ex.Message);
            }
        }


        #endregion

        #region Overriding methods

        protected override void Start()
        {
            #region Create Manager
            // Resolved before the workbench check, so this lookup runs in every mode.
            IDialogViewModel WaitingDialogBoxViewModel = WorkItem.GetInstance<IDialogViewModel>("WaitingDialogBoxViewModel");
            #endregion

            // Outside the builder workbench, Start returns before base.Start, module start-up,
            // command wiring and controller initialisation.
            if (!_useBuilderWorkbench)
            {
                return;
            }

            // Modules start in this order: selector, project management, configuration, quotation.
            IModuleManager moduleManager = workItem.GetInstance<IModuleManager>();
            IModuleCatalog moduleCatalog = moduleManager.Catalog;
            IModuleHost moduleHost = moduleCatalog[SelectorManagementModuleId];
            // Only modules found in the catalog and currently Uninitialized are run. A missing module is
            // skipped silently.
            if (moduleHost != null && moduleHost.Status == ModuleStatus.Uninitialized)
            {
                moduleManager.Run(SelectorManagementModuleId);
            }

            // The selector is closed right after its module is handled, whether or not this call
            // ran it.
            ProductSelectorManager.Instance.CloseSelector();
            moduleHost = moduleCatalog[ProjectManagementModuleId];
            if (moduleHost != null && moduleHost.Status == ModuleStatus.Uninitialized)
            {
                moduleManager.Run(ProjectManagementModuleId);
            }

            moduleHost = moduleCatalog[ConfigurationModuleId];
            if (moduleHost != null && moduleHost.Status == ModuleStatus.Uninitialized)
            {
                moduleManager.Run(ConfigurationModuleId);
            }

            moduleHost = moduleCatalog[QuotationModuleId];
            if (moduleHost != null && moduleHost.Status == ModuleStatus.Uninitialized)
            {
                moduleManager.Run(QuotationModuleId);
            }

            // base.Start runs only after the four modules have been handled.
            base.Start();

            // The texts of the Save As button, under the PSx Builder toolbar key.
            var toolbarTexts = new ResourceProvider(new ToolbarsResourceConfiguration());
            // Registers a catalog under the localization contract. Its factory returns the same
            // toolbarTexts provider on every call.
            WorkItem.GetInstance<IExtensibilityManager>().Register(new ExtensionCatalog(
                new ExtensionDefinition("http://zallanex-electric.com/presentation/localization", () => toolbarTexts)));

            // When the shell is not an IShellService, no view port or commands are created, but
            // the controller is still initialised below.
            IShellService service = shell as IShellService;
            if (service != null)
            {
                viewPort = service.OpenViewPort(WorkItem.GetInstance<ToolMetadata>(), WorkItem);
                // The view port is registered as the work item's IRegionManager. If it does not
                // implement that interface, the as cast gives null.
                WorkItem.Container.RegisterInstance(viewPort as IRegionManager);

                this._openCommand = new AlvatroRoutedCommand(ShellCommands.Open);
                this._saveCommand = new AlvatroRoutedCommand(ShellCommands.Save);
                this._newCommand = new AlvatroRoutedCommand(ShellCommands.New);

                if (viewPort != null)
                {
                    // The Save As button's own command is added to the view port. Its behaviour
                    // comes from the separate command passed to SetCommand below.
                    viewPort.AddCommand(SaveAsButton.SaveAsALVATROCommand);
                    viewPort.AddCommand(_saveCommand);
                    viewPort.AddCommand(_openCommand);
                    viewPort.AddCommand(_newCommand);


                    _saveCommand.CanExecuteEvent += SaveCommand_CanExecuteEvent;
                    _saveCommand.ExecutedEvent += SaveCommand_ExecutedEvent;
                    
                    var saveAsCommand = new AlvatroRoutedCommand();
                    saveAsCommand.CanExecuteEvent += SaveAsCommand_CanExecuteEvent;
                    saveAsCommand.ExecutedEvent += SaveAsCommand_ExecutedEvent;
                    SaveAsButton.SetCommand(saveAsCommand);



                    _openCommand.CanExecuteEvent += OpenCommand_CanExecuteEvent;
                    _openCommand.ExecutedEvent += OpenCommand_ExecutedEvent;


                    _newCommand.CanExecuteEvent += NewCommand_CanExecuteEvent;
                    _newCommand.ExecutedEvent += NewCommand_ExecutedEvent; 
                }
            }

            // InitComponent runs after the commands are wired and before the navigation service is
            // marked as initialised.
            businessController.InitComponent(null);
            NavigationService.Instance.BuilderIsInitialized = true;
        }

        public override bool CanDispose()
        {
            return true;
        }

        internal void OnShellClosing(object sender, EventArgs e)
        {
            // The cast assumes the broker passes a CancelEventArgs. Any other argument type throws
            // here.
            CancelEventArgs cancelEventArgs = (CancelEventArgs)e;
            if (!ContinueAfterSavingPrompt())
            {
                cancelEventArgs.Cancel = true;
                return;
            }
            // After the prompt, ExitComponent(true) decides: an unsuccessful result also keeps the
            // shell open.
            cancelEventArgs.Cancel = !businessController.ExitComponent(true).IsOperationSuccessful;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The business controller is disposed only when disposing is true. Module shutdown
                // below runs in both cases.
                businessController.Dispose();
            }

            // Module shutdown runs whether or not disposing is true. Every module whose status is not
            // Uninitialized is stopped, with the selector module last.
            IModuleManager moduleManager = workItem.GetInstance<IModuleManager>();
            IModuleCatalog moduleCatalog = moduleManager.Catalog;
            IModuleHost moduleHost = moduleCatalog[ProjectManagementModuleId];
            if (moduleHost != null && moduleHost.Status != ModuleStatus.Uninitialized)
            {
                moduleManager.Stop(ProjectManagementModuleId);
            }

            moduleHost = moduleCatalog[ConfigurationModuleId];
            if (moduleHost != null && moduleHost.Status != ModuleStatus.Uninitialized)
            {
                moduleManager.Stop(ConfigurationModuleId);
            }

            moduleHost = moduleCatalog[QuotationModuleId];
            if (moduleHost != null && moduleHost.Status != ModuleStatus.Uninitialized)
            {
                moduleManager.Stop(QuotationModuleId);
            }

            moduleHost = moduleCatalog[SelectorManagementModuleId];
            if (moduleHost != null && moduleHost.Status != ModuleStatus.Uninitialized)
            {
                moduleManager.Stop(SelectorManagementModuleId);
            }

            if (_useBuilderWorkbench)
            {
                // Mirrors the workbench check in the constructor that subscribed _userlogEvent.
                ApplicationContext.EventManager.Unsubscribe(_userlogEvent);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IEventSubscriber Members

        /// <summary>
        /// Type is not read. Every call sends CLEAR with ClearAllToken, so the whole list is
        /// cleared.
        /// </summary>
        public void ClearEventList(ErrorLevelEnum Type = ErrorLevelEnum.ERROR)
        {
            if (_sendToFeedBackZone != null)
            {
                _sendToFeedBackZone(this, new JaldaVex.Business.FeedbackEventArgs(JaldaVex.Business.FeedbackCommand.CLEAR, JaldaVex.Business.FeedbackEventArgs.ClearAllToken));
            }
        }

        public bool NotifyEvent(object theEvent)
        {
            // The argument is cast to IBuilderEvent, so any other type throws
            // InvalidCastException. When the send succeeds, the method returns true.
            SendSingleEvent((IBuilderEvent)theEvent);
            return true;
        }

        public bool NotifyEvent(MELSALIO.Common.Interface.Event.IEvent theEvent)
        {
            // Events of the common event interface are accepted and ignored.
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds a Help command to the view port and attaches its handlers. It does nothing while
        /// viewPort is null, so it needs the view port that Start opens.
        /// </summary>
        private void HookHelp(IUnityContainer container)
        {
            AlvatroRoutedCommand helpCommand = new AlvatroRoutedCommand(ShellCommands.Help);
            if (viewPort != null)
            {
                viewPort.AddCommand(helpCommand);
                helpCommand.CanExecuteEvent += HelpCanExecuteEvent;
                helpCommand.ExecutedEvent += HelpExecutedEvent;
            }
        }

        private void HelpExecutedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Opens the manual path with the system's default handler. Any failure, including
                // a missing path, is swallowed.
                System.Diagnostics.Process.Start(businessController.HelpManualPath);
            }
            catch
            {
            }
        }

        private void HelpCanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        private enum DIALOG_BOX
        {
            OPEN_DIALOG_BOX,
            SAVE_DIALOG_BOX
        }


        /// <summary>
        /// Both dialog kinds share the extension, filter and starting folder. For an extension abc,
        /// DefaultExt is ".abc" and the filter is "Project files (.abc)|*.abc". Closing without
        /// confirming, or an open path that does not exist, throws CancelOperationException instead
        /// of returning a name.
        /// </summary>
        private string SelectProject(DIALOG_BOX dialogBox)
        {
            FileDialog fileDialog;

            if (dialogBox == DIALOG_BOX.OPEN_DIALOG_BOX)
            {
                fileDialog = new OpenFileDialog();
            }
            else
            {
                fileDialog = new SaveFileDialog();
                // Only the save dialog is pre-filled with the current project name.
                fileDialog.FileName = CurrentProjectName;
            }
            fileDialog.DefaultExt = string.Format(".{0}", PSxBuilderExt);
            fileDialog.Filter = string.Format("Project files ({0})|*{0}", fileDialog.DefaultExt);
            fileDialog.InitialDirectory = businessController.DefaultPSxBuilderDirectory;
            // Asks the dialog to restore the process's current directory after it closes.
            fileDialog.RestoreDirectory = true;

            bool? dialogResult = fileDialog.ShowDialog();

            if (dialogResult != true)
            {
                throw new CancelOperationException();
            }
            if (dialogBox == DIALOG_BOX.OPEN_DIALOG_BOX && !File.Exists(fileDialog.FileName))
            {
                throw new CancelOperationException();
            }
            return fileDialog.FileName;
         }


        /// <summary>
        /// Always asks for a path, then saves on a worker task. CurrentProjectName changes only
        /// after Save succeeds, so a failed Save As keeps the old path.
        /// </summary>
        private async void SaveAsProject()
        {
            if (businessController == null)
            {
                return;
            }
            try
            {
                string filename = SelectProject(DIALOG_BOX.SAVE_DIALOG_BOX);
                NavigationService.Instance.ShowNavigationPopup();
                await Task.Run(() =>
                {
                    try
                    {
                        businessController.Save(filename);
                        CurrentProjectName = filename;
                    }
                    finally
                    {
                        NavigationService.Instance.HideNavigationPopup();
                    }
                });
            }
            catch (CancelOperationException)
            {
                return;
            }
            catch (SEHException)
            {
                ApplicationContext.Logger.Warning(EventTranslations_EN.WARNING_WRONG_PRIVILEDGES);
                return;
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Warning("{0}", ex.Message);
            }
        }


        /// <summary>
        /// Clears the feedback zone, then sends each error in order. With no handler attached,
        /// nothing is sent and errorList is not enumerated.
        /// </summary>
        private void SendEventList(IEnumerable<IError> errorList)
        {
            if (_sendToFeedBackZone != null)
            {
                //first clear all
                _sendToFeedBackZone(this, new JaldaVex.Business.FeedbackEventArgs(JaldaVex.Business.FeedbackCommand.CLEAR, JaldaVex.Business.FeedbackEventArgs.ClearAllToken));
                foreach (var element in errorList)
                {
                    SendSingleEvent(element);
                }
            }
        }

        /// <summary>
        /// ERROR and WARNING map to their categories, and any other level stays Information. Id E1,
        /// Severity S and Message x give "E1 - S: x " with a trailing space.
        /// </summary>
        private void SendSingleEvent(IError error)
        {
            if (_sendToFeedBackZone != null)
            {
                string category = FeedbackCategory.Information;
                switch (error.Category)
                {
                    case ErrorLevelEnum.ERROR:
                        category = FeedbackCategory.Error;
                        break;
                    case ErrorLevelEnum.WARNING:
                        category = FeedbackCategory.Warning;
                        break;
                }
                string message = String.Format("{0} - {1}: {2} ", error.Id, error.Severity, error.Message);
                string trace = FeedbackHelper.BuildTrace(category, message);
                _sendToFeedBackZone(this, new JaldaVex.Business.FeedbackEventArgs(category, trace));
            }
        }


        /// <summary>
        /// Translation and CustomMessage are joined with "/ " only when both are set. "Bad value"
        /// and "pump 3" give "Bad value/ pump 3". One alone is used as is, and with neither, an
        /// empty message is still sent.
        /// </summary>
        private void SendSingleEvent(IBuilderEvent theEvent)
        {
            if (_sendToFeedBackZone != null)
            {
                string category = FeedbackCategory.Information;
                switch (theEvent.ErrorLevel)
                {
                    case ErrorLevelEnum.ERROR:
                        category = FeedbackCategory.Error;
                        break;
                    case ErrorLevelEnum.WARNING:
                        category = FeedbackCategory.Warning;
                        break;
                }
                string message = "";

                if (!string.IsNullOrEmpty(theEvent.Translation))
                    message += theEvent.Translation;

                if (!string.IsNullOrEmpty(theEvent.CustomMessage))
                {
                    if (!string.IsNullOrEmpty(theEvent.Translation))
                        message += "/ ";
                    message += theEvent.CustomMessage;
                }

                string trace = FeedbackHelper.BuildTrace(category, message);
                if (_sendToFeedBackZone != null)
                {
                    _sendToFeedBackZone(this,
                                               new JaldaVex.Business.FeedbackEventArgs(category,
                                                                                             trace));
                }
            }
        }

        #endregion

        /// <summary>
        /// Maps the PSx Builder toolbar key to the tool's toolbar texts.
        /// </summary>
        private class ToolbarsResourceConfiguration : IResourceConfiguration
        {
            public IEnumerable<ResourceMapping> CreateResourceMappings()
            {
                yield return new ResourceMapping(ResourceKeys.PSXBuildeResKey, new ResourceManagerAdapter(typeof(Resource.Toolbars)));
            }
        }
    }
}
