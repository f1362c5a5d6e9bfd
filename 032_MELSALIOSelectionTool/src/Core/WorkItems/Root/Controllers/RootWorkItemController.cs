/*
 * Runs the selection tool's root work item from construction to disposal. The constructor picks a
 * hosting mode from the application name and subscribes to user-log and navigation events. Start
 * launches the product selector module, wires the shell commands and shows the main view model,
 * and Dispose stops the module and drops the user-log subscription. In standalone mode the New,
 * Open, Save and Help shell commands go through ContinueAfterSavingPrompt and SelectProject to the
 * business controller, with the navigation popup shown around each business call. Business errors
 * and user-log events become feedback traces raised through _sendToFeedBackZone, while in
 * builder-workbench mode the main view model is added or removed only as navigation events arrive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Prism.Regions;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Microsoft.Win32;

using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;

using MELSALIO.PSxBuilder.Resources;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;
using MELSALIO.PSxBuilder.Interface.Event;
using MELSALIO.PSxBuilder.Interface.External;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;

using MELSALIO.SelectionTool.Common;
using MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.ViewModel;

using JaldaVex.Business;
using JaldaVex.Business.Interfaces;

using ALVATRO.Framework.Modularity;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.WorkItems;


namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Controllers
{
   /// <summary>
   /// Work item controller that also serves as the event broker's subscriber; it keeps the current
   /// project path and copies every assignment of it into the brand information.
   /// </summary>
   public class RootWorkItemController : WorkItemController, IEventSubscriber
   {
      #region Constructor

      /// <summary>
      /// Requires non-null shell, controller and eventBroker; workItem and appInfo are not checked,
      /// and appInfo.ApplicationName is read right away. dialogManager is accepted but not stored.
      /// </summary>
      public RootWorkItemController(IShell shell, WorkItem workItem, 
                                    ISelectionToolBusinessController controller,
                                    IEventBroker eventBroker, 
                                    IDialogManager dialogManager,
                                    IBrandInformation appInfo)
         : base(workItem)
      {
         Requires.NotNull(shell, "shell");
         Requires.NotNull(controller, "controller");
         Requires.NotNull(eventBroker, "eventBroker");

         // True when the application name begins with the builder title; this flag is fixed here
         // and decides every mode-dependent branch in Start, Dispose and the navigation handler.
         _useBuilderWorkbench = appInfo.ApplicationName.StartsWith(Constants.PSX_BUILDER_APPLICATION_TITLE);

         this.workItem = workItem;
         _eventBroker = eventBroker;

         // The main presentation conductor is found only when the shell is itself a work item
         // controller; OpenWindow and CloseWindow use it, so they rely on this branch having run.
         IWorkItemController wic = shell as IWorkItemController;
         if (wic != null)
         {
            _mainPresentationConductor = wic.WorkItem.GetInstance<IPresentationConductor>();
         }

         // Pattern matching only the UserLog family; it is kept in a field so Dispose can
         // unsubscribe the same enabler that was subscribed.
         _userlogEvent = new EventEnabler(new IEventPattern[1] 
                                             {
                                                new EventPattern()
                                                {
                                                   Family = "UserLog",
                                                   OnEventRaised = OnUserLogEventReceived
                                                }
                                             });

         // Standalone mode only: the user-log subscription, the broker publisher for
         // _sendToFeedBackZone under the SendToError topic, and OnShellClosing as subscriber to
         // the shell closing topic.
         if (!_useBuilderWorkbench)
         {
            // Register to the EventManager
            ApplicationContext.EventManager.Subscribe(_userlogEvent);

            // Register events
            eventBroker.RegisterPublisher("SendToError", this, "_sendToFeedBackZone");
            eventBroker.RegisterSubscriber("http://zallanex-electric.com/workbench/shell/closing", this, "OnShellClosing");
         }

         // _shell is readonly and must be instantiated in the constructor
         _shell = shell;

         businessController = controller;

         // Navigation notifications from the product selector module are routed to
         // OnNavigationEventReceived; this subscription is made in both modes.
         var _navigationEvent = new EventPattern()
         {
            Type = MELSALIO.Common.Interface.Event.EventType.Notification.ToString(),
            Family = "Navigation",
            ModuleName = Constants.ProductSelector_MODULE_NAME,
            OnEventRaised = OnNavigationEventReceived
         };

         var _navigationEnabler = new EventEnabler(new IEventPattern[1]
                                                {
                                                   _navigationEvent
                                                });

         ApplicationContext.EventManager.Subscribe(_navigationEnabler);
      }

      #endregion Constructor

      #region Events

      /// <summary>
      /// Maps a UserLog event to a feedback category: Warning and Information keep their level and
      /// any other type becomes Error. The message is wrapped by FeedbackHelper.BuildTrace and
      /// raised only if the feedback event has a subscriber.
      /// </summary>
      private void OnUserLogEventReceived(IEvent theEvent, MELSALIO.Common.Interface.EventArgs.IEventContextEventArgs theEventContext = null)
      {
         // Guards against null events and other families before Type and Message are read.
         if (theEvent == null)
            return;

         if (theEvent.Family != "UserLog")
            return;

         string feedbackLevel = FeedbackCategory.Information;
         switch (theEvent.Type)
         {
            case EventType.Warning:
               feedbackLevel = FeedbackCategory.Warning;
               break;
            case EventType.Information:
               feedbackLevel = FeedbackCategory.Information;
               break;
            default:
               feedbackLevel = FeedbackCategory.Error;
               break;
         }

         var msg = theEvent.Message;

         var feedbackTrace = FeedbackHelper.BuildTrace(feedbackLevel, msg);

         // Raise the event
         if (_sendToFeedBackZone != null)
            _sendToFeedBackZone(this, new FeedbackEventArgs(feedbackLevel, feedbackTrace));
      }

      /// <summary>
      /// Asks whether to save before a destructive action and returns whether the caller may go on.
      /// Yes runs the save synchronously and continues, No continues without saving, Cancel returns
      /// false, and any result not listed also continues. For example, pressing Cancel while a New
      /// is pending leaves the current project untouched.
      /// </summary>
      private bool ContinueAfterSavingPrompt()
      {
         MessageBoxResult promptResult = System.Windows.MessageBox.Show(Translations_EN.CONTINUE_WITHOUT_SAVING,
                                                          Translations_EN.SAVE_REQUIRED,
                                                          MessageBoxButton.YesNoCancel,
                                                          MessageBoxImage.Question);

         if (promptResult == MessageBoxResult.Yes)
         {
            // The save handler catches its own dialog cancel and privilege errors, so a cancelled
            // save dialog still returns true here and the caller proceeds.
            SaveCommand_ExecutedEvent(this, null);
            return true;
         }
         if (promptResult == MessageBoxResult.No)
         {
            return true;
         }
         if (promptResult == MessageBoxResult.Cancel)
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Print is reported as never executable, so the shell keeps the command disabled.
      /// </summary>
      private void PrintCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
      {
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

      /// <summary>
      /// New asks about saving first, then resets the project on a worker task through NewProject.
      /// </summary>
      private void NewCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
      {
         if (!ContinueAfterSavingPrompt())
            return;
         NewProject();
      }

      private void SaveCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
      {
         e.CanExecute = true;
      }

      /// <summary>
      /// Saves to CurrentProjectName when that file exists and otherwise asks for a path first.
      /// While CurrentProjectName is still null, File.Exists returns false, so the first Save
      /// always shows the dialog. The save runs on the calling thread, and the finally takes the
      /// popup down even if Save throws. Only a dialog cancel and SEHException are handled here;
      /// SEHException is logged as a privilege warning.
      /// </summary>
      private void SaveCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
      {
         try
         {
            // If CurrentProjectName doesn't exist we are doing a SaveAs...
            if (!File.Exists(CurrentProjectName))
            {
               // The chosen path is stored before the save runs, so it becomes the current project
               // name even if the save then fails.
               CurrentProjectName = SelectProject(DIALOG_BOX.SAVE_DIALOG_BOX);
            }

            // Show the popup preventing any configuration change
            NavigationService.Instance.ShowNavigationPopup();

            try
            {
               // Commit the App
               businessController.Save(CurrentProjectName);
            }
            finally
            {
               // Hide the popup
               NavigationService.Instance.HideNavigationPopup();
            }
         }
         catch (CancelOperationException)
         {
            // the user selected in the dialog box Cancel ->nothing to do simply catch and continue
         }
         catch (SEHException)
         {
            ApplicationContext.Logger.Warning(EventTranslations_EN.WARNING_WRONG_PRIVILEDGES);
         }
      }

      /// <summary>
      /// Delegates to SaveAsProject, which always shows the save dialog.
      /// </summary>
      private void SaveAsCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
      {
         SaveAsProject();
      }

      private void OpenCommand_CanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
      {
         e.CanExecute = true;
      }

      /// <summary>
      /// async void: the prompt and file dialog run on the UI thread, then Open runs on a
      /// thread-pool task. Exceptions from inside the task surface at the await and are logged as
      /// warnings, and CurrentProjectName changes only when Open returns without throwing.
      /// </summary>
      private async void OpenCommand_ExecutedEvent(object sender, ExecutedRoutedEventArgs e)
      {
         if (!ContinueAfterSavingPrompt())
            return;
         try
         {
            // Throws CancelOperationException when the user cancels or picks a file that does not
            // exist, which skips both the popup and the open.
            var fileName = SelectProject(DIALOG_BOX.OPEN_DIALOG_BOX);

            // Show the popup preventing any configuration change
            NavigationService.Instance.ShowNavigationPopup();

            // The popup is hidden in the finally inside the task, so it comes down whether Open
            // succeeds or throws.
            Action open = () =>
            {
               try
               {
                  // Commit the App
                  businessController.Open(fileName);

                  CurrentProjectName = fileName;
               }
               finally
               {
                  // Hide the popup
                  NavigationService.Instance.HideNavigationPopup();
               }
            };

            await System.Threading.Tasks.Task.Run(open);
         }
         catch (CancelOperationException)
         {
            // the user selected in the dialog box Cancel ->nothing to do simply catch and continue
         }
         catch (SEHException)
         {
            ApplicationContext.Logger.Warning(EventTranslations_EN.WARNING_WRONG_PRIVILEDGES);
         }
         catch (Exception ex)
         {
            ApplicationContext.Logger.Warning("{0}", ex.Message);
         }
      }

      #endregion

      #region WorkItemController

      /// <summary>
      /// Launches the product selector module, runs the base start, and in standalone mode creates
      /// the view port and shell commands. It then starts both screen controllers and finally shows
      /// or hides the main view model depending on the mode.
      /// </summary>
      protected override void Start()
      {
         // Launching of the ProductSelector module :
         IModuleManager mm = this.workItem.GetInstance<IModuleManager>();
         IModuleCatalog mc = mm.Catalog;

         // The null check lets startup go on when the catalog returns no host for the module id.
         IModuleHost mh = mc[ProductSelectorModuleId];

         // Runs the module only when the catalog holds it in Uninitialized state. Otherwise startup
         // continues without it.
         if (mh != null && mh.Status == ModuleStatus.Uninitialized)
         {
            mm.Run(ProductSelectorModuleId);
         }

         base.Start();

         //StartupUri is not correctly use from module
         // So shell view is manage by module and not from the module
         // As the WPF shell with startupUri must be used to put the good label ("Builder")
         // we close the shell window if we use the builder window
         if (!_useBuilderWorkbench)
         {
            // Only a shell that is also a shell service gets a view port. The region manager
            // registration and the command handlers depend on it; with no view port the four
            // commands are created but never added or handled.
            if (_shell is IShellService)
            {
               viewPort = (_shell as IShellService).OpenViewPort(this.WorkItem.GetInstance<ToolMetadata>(), WorkItem);

               if (viewPort != null)
                  WorkItem.Container.RegisterInstance<IRegionManager>(viewPort);

               // Open, Save, New and Print shell commands; Help is added separately by HookHelp.
               _openCommand = new AlvatroRoutedCommand(ShellCommands.Open);
               _saveCommand = new AlvatroRoutedCommand(ShellCommands.Save);
               _newCommand = new AlvatroRoutedCommand(ShellCommands.New);
               _printCommand = new AlvatroRoutedCommand(ShellCommands.Print);

               if (viewPort != null)
               {
                  viewPort.AddCommand(_saveCommand);
                  viewPort.AddCommand(_openCommand);
                  viewPort.AddCommand(_newCommand);
                  viewPort.AddCommand(_printCommand);

                  _saveCommand.CanExecuteEvent += SaveCommand_CanExecuteEvent;
                  _saveCommand.ExecutedEvent += SaveCommand_ExecutedEvent;
                  _openCommand.CanExecuteEvent += OpenCommand_CanExecuteEvent;
                  _openCommand.ExecutedEvent += OpenCommand_ExecutedEvent;
                  _newCommand.CanExecuteEvent += NewCommand_CanExecuteEvent;
                  _newCommand.ExecutedEvent += NewCommand_ExecutedEvent;
                  
                  _printCommand.CanExecuteEvent += PrintCommand_CanExecuteEvent;
                  _printCommand.ExecutedEvent += PrintCommand_ExecutedEvent;
               }
            }
            // Invoke runs HookHelp synchronously on the UI thread, so the Help command is added to
            // the view port there.
            UIDispatcher.Current.Invoke(() => { HookHelp(WorkItem.Container); });
         }

         // Both screen controllers run in every mode, after any command wiring.
         _screenController = this.workItem.GetInstance<SingleScreenController>();
         _screenController.Execute();

         // External library for external events
         extScreenController = this.WorkItem.GetInstance<ExtensibilityScreenController>();
         extScreenController.Execute();

         // The business component is initialized, and the builder marked as initialized, only in
         // standalone mode.
         if (!_useBuilderWorkbench)
         {
            // Init the external library
            businessController.InitComponent();

            // Notify that the builder is initialized
            NavigationService.Instance.BuilderIsInitialized = true;
         }

         // Resolved by its registered name; OpenWindow and CloseWindow work on this instance, so
         // it must be set before either runs.
         _ModelWindow = this.WorkItem.GetInstance<SelectionToolViewModel>("SelectionToolViewModel");

         // Builder mode starts with the view removed until a navigation event opens it, while
         // standalone mode shows it at once.
         if (_useBuilderWorkbench)
         {
            CloseWindow();
         }
         else
         {
            OpenWindow();
         }
      }

      /// <summary>
      /// Disposal is never refused.
      /// </summary>
      public override bool CanDispose()
      {
         return true;
      }

      #endregion

      #region SystemEvents

      /// <summary>
      /// Shell closing handler, subscribed only in standalone mode. It cancels the close when the
      /// prompt is cancelled; otherwise the close goes ahead only if ExitComponent(true) reports
      /// success. The cast expects the broker to pass CancelEventArgs.
      /// </summary>
      internal void OnShellClosing(object sender, EventArgs e)
      {
         // Prompt a saving
         CancelEventArgs ce = (CancelEventArgs) e;
         
         if (!ContinueAfterSavingPrompt())
         {
            ce.Cancel = true;
            return;
         }

         ce.Cancel = !businessController.ExitComponent(true).IsOperationSuccessful;
      }

      #endregion SystemEvents

      #region IDisposable

      /// <summary>
      /// The business controller is disposed only on explicit disposal, but the module stop and the
      /// unsubscribe run in both paths.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            businessController.Dispose();
         }

         // Stopping of the ProductSelector module :
         IModuleManager mm = this.workItem.GetInstance<IModuleManager>();
         IModuleCatalog mc = mm.Catalog;

         IModuleHost mh = mc[ProductSelectorModuleId];

         // Stops the module in every state except Error, including when it never ran.
         if (mh != null && mh.Status != ModuleStatus.Error)
         {
            mm.Stop(ProductSelectorModuleId);
         }

         // Mirrors the constructor, where the user-log enabler was subscribed only in standalone
         // mode.
         if (!_useBuilderWorkbench)
         {
            // Unregister the UserLog logging event
            ApplicationContext.EventManager.Unsubscribe(_userlogEvent);
         }

         base.Dispose(disposing);
      }

      #endregion IDisposable

      #region IEventSubscriber

      /// <summary>
      /// The Type argument is not used; every call sends the same clear-all command.
      /// </summary>
      public void ClearEventList(ErrorLevelEnum Type = ErrorLevelEnum.ERROR)
      {
         // Clear the event list in the user feedback zone
         if (_sendToFeedBackZone != null)
            _sendToFeedBackZone(this, new FeedbackEventArgs(FeedbackCommand.CLEAR, FeedbackEventArgs.ClearAllToken));
      }

      /// <summary>
      /// Casts to IBuilderEvent, so any other non-null object throws InvalidCastException. It
      /// returns true whenever the cast and send succeed.
      /// </summary>
      public bool NotifyEvent(Object theEvent)
      {
         SendSingleEvent((IBuilderEvent) theEvent);
         return true;
      }

      /// <summary>
      /// IEvent notifications are accepted and ignored.
      /// </summary>
      public bool NotifyEvent(IEvent theEvent)
      {
         return true;
      }

      #endregion

      #region Event Handler

      /// <summary>
      /// Reacts only to screen-changed event args. In builder mode, entering CatalogSelection or
      /// ProfileEdition adds the main view model and Exit removes it. Other screen names, and every
      /// screen in standalone mode, change nothing.
      /// </summary>
      private void OnNavigationEventReceived(IEvent theEvent, MELSALIO.Common.Interface.EventArgs.IEventContextEventArgs theEventContext = null)
      {
         if (theEvent == null)
            return;

         if(!( theEvent.EventArgs is MELSALIO.Common.Interface.EventArgs.IScreenChangedEventArgs))
            return ;
         
         string screenName = ((MELSALIO.Common.Interface.EventArgs.IScreenChangedEventArgs)theEvent.EventArgs).ScreenName;

         switch(screenName)
         {
            case "CatalogSelection":
            case "ProfileEdition":
               if (_useBuilderWorkbench)
               {
                  OpenWindow();
               }
               break;
            case "Exit":
               if (_useBuilderWorkbench)
               {
                  CloseWindow();
               }
               break;
         }
      }

      #endregion
      #region Private method

      /// <summary>
      /// Selects the open or the save dialog in SelectProject.
      /// </summary>
      private enum DIALOG_BOX
      {
         OPEN_DIALOG_BOX = 0,
         SAVE_DIALOG_BOX
      }

      /// <summary>
      /// Shows a project file dialog filtered to the profile extension, starting in the business
      /// controller's default directory, with the save dialog pre-filled with the current name. It
      /// returns the chosen path, or throws CancelOperationException when the dialog is not
      /// confirmed or, for Open, when the file does not exist.
      /// </summary>
      private string SelectProject(DIALOG_BOX dialogBox)
      {
         FileDialog projectFileDialog;

         // Choose the APPROPRIATE TYPE OF DIALOG BOX (SAVE or OPEN)
         if (dialogBox == DIALOG_BOX.OPEN_DIALOG_BOX)
         {
            // Create OpenFileDialog
            projectFileDialog = new OpenFileDialog();
         }
         else
         {
            // Create savefiledialog
            projectFileDialog = new SaveFileDialog();
            projectFileDialog.FileName = CurrentProjectName;
         }

         // Set filter for file extension and default file extension
         projectFileDialog.DefaultExt = "." + Constants.PROFILE_PSX_PROFILE;
         // With a DefaultExt of ".x" the filter reads "Project files (.x)|*.x".
         projectFileDialog.Filter =string.Format("Project files ({0})|*{0}", projectFileDialog.DefaultExt);

         projectFileDialog.InitialDirectory = businessController.DefaultSelectionToolDirectory;

         // Set to restore folder
         projectFileDialog.RestoreDirectory = true;
         
         // Display OpenFileDialog by calling ShowDialog method 
         var proceed = projectFileDialog.ShowDialog();

         // ShowDialog returns a nullable bool, and anything other than true counts as a cancel.
         if(!proceed.GetValueOrDefault(false) || (proceed == null))
         {
               throw new CancelOperationException();
         }

         if( dialogBox == DIALOG_BOX.OPEN_DIALOG_BOX)
         {
            if(!File.Exists(projectFileDialog.FileName))
            {
               throw new CancelOperationException();
            }
         }

         // Return the choosen file
         return projectFileDialog.FileName;
      }
      /// <summary>
      /// async void: New runs on a thread-pool task while the popup is shown, and
      /// CurrentProjectName then becomes the controller's default project name. Failures are logged
      /// as warnings. Nothing happens when the business controller is null.
      /// </summary>
      private async void NewProject()
      {
         if (businessController != null)
         {
            // Show the popup preventing any configuration change
            NavigationService.Instance.ShowNavigationPopup();

            Action init = () =>
            {
               try
               {
                  // Commit the App
                  businessController.New();
                  CurrentProjectName = businessController.DefaultProjectName;
               }
               finally
               {
                  // Hide the popup
                  NavigationService.Instance.HideNavigationPopup();
               }
            };

            try
            {
               await System.Threading.Tasks.Task.Run(init);
            }
            catch (Exception ex)
            {
               ApplicationContext.Logger.Warning("{0}", ex.Message);
            }
         }
      }

      /// <summary>
      /// Always prompts for a path and then saves on a worker task. Unlike
      /// SaveCommand_ExecutedEvent, it sets CurrentProjectName only after Save returns without
      /// throwing.
      /// </summary>
      private async void SaveAsProject()
      {
         if (businessController != null)
         {
            try
            {
               string _projectName = SelectProject(DIALOG_BOX.SAVE_DIALOG_BOX);

               // Show the popup preventing any configuration change
               NavigationService.Instance.ShowNavigationPopup();

               Action save = () =>
               {
                  try
                  {
                     // Commit the App
                     businessController.Save(_projectName);

                     CurrentProjectName = _projectName;
                  }
                  finally
                  {
                     // Hide the popup
                     NavigationService.Instance.HideNavigationPopup();
                  }
               };

               await System.Threading.Tasks.Task.Run(save);
            }
            catch (CancelOperationException)
            {
               // the user selected in the dialog box Cancel ->nothing to do simply catch and continue
            }
            catch (SEHException)
            {
               ApplicationContext.Logger.Warning(EventTranslations_EN.WARNING_WRONG_PRIVILEDGES);
            }
            catch (Exception ex)
            {
               ApplicationContext.Logger.Warning("{0}", ex.Message);
            }
         }
      }

      /// <summary>
      /// Clears the error zone and send the given errors
      /// </summary>
      /// <param name="errorList"></param>
      private void SendEventList(IEnumerable<IError> errorList)
      {
         // When the feedback event has no subscribers, nothing is sent, not even the clear.
         if (_sendToFeedBackZone != null)
         {
            // Clear the event list in the user feedback zone
            _sendToFeedBackZone(this, new FeedbackEventArgs(FeedbackCommand.CLEAR, FeedbackEventArgs.ClearAllToken));

            // Each error is mapped and raised in order after the clear, so the zone ends up
            // showing just this list.
            foreach (IError error in errorList)
            {
               SendSingleEvent(error);
            }
         }
      }

      /// <summary>
      /// Sends a single event to the error zone
      /// </summary>
      /// <param name="error"></param>
      private void SendSingleEvent(IError error)
      {
         if (_sendToFeedBackZone != null)
         {
            string feedbackLevel = FeedbackCategory.Information;
            // ERROR and WARNING map to their categories, and any other level stays Information.
            switch (error.Category)
            {
               case ErrorLevelEnum.ERROR:
                  feedbackLevel = FeedbackCategory.Error;
                  break;
               case ErrorLevelEnum.WARNING:
                  feedbackLevel = FeedbackCategory.Warning;
                  break;
            }
            // For example, Id 12, Severity High and Message "Bad" give "12 - High: Bad " with a
            // trailing space.
            string msg = string.Format("{0} - {1}: {2} ", error.Id, error.Severity, error.Message);
            var feedbackTrace = FeedbackHelper.BuildTrace(feedbackLevel, msg);

            // Raise the event
            _sendToFeedBackZone(this, new FeedbackEventArgs(feedbackLevel, feedbackTrace));
         }
      }

      /// <summary>
      /// Maps levels the same way as the IError overload, but builds the text from Translation and
      /// CustomMessage.
      /// </summary>
      private void SendSingleEvent(IBuilderEvent theEvent)
      {
         if (_sendToFeedBackZone != null)
         {
            string feedbackLevel = FeedbackCategory.Information;
            switch (theEvent.ErrorLevel)
            {
               case ErrorLevelEnum.ERROR:
                  feedbackLevel = FeedbackCategory.Error;
                  break;
               case ErrorLevelEnum.WARNING:
                  feedbackLevel = FeedbackCategory.Warning;
                  break;
        }

            // The message is Translation alone, CustomMessage alone, or both joined by "/ "; for
            // example "Invalid" and "axis 2" give "Invalid/ axis 2". With neither set, the trace
            // gets an empty message.
            string msg = "";
            if (!string.IsNullOrEmpty(theEvent.Translation))
            {
               msg += theEvent.Translation;
            }

            if (!string.IsNullOrEmpty(theEvent.CustomMessage))
            {
               if (!string.IsNullOrEmpty(theEvent.Translation))
               {
                  msg += "/ ";
               }
               msg += theEvent.CustomMessage;
            }

            var feedbackTrace = FeedbackHelper.BuildTrace(feedbackLevel, msg);

            // Raise the event
            if (_sendToFeedBackZone != null)
               _sendToFeedBackZone(this, new FeedbackEventArgs(feedbackLevel, feedbackTrace));

         }
      }

      /// <summary>
      /// Adds the view model to the main region at most once; the Contains check prevents a second
      /// copy when navigation reopens it.
      /// </summary>
      private void OpenWindow()
      {
         if (!_mainPresentationConductor.Contains(Constants.MAIN_REGION, _ModelWindow))
         {
            _mainPresentationConductor.AddViewModel(Constants.MAIN_REGION, _ModelWindow);
         }
      }

      /// <summary>
      /// Removes the view model only if it is present; a null view model, or one not in the region,
      /// is a no-op.
      /// </summary>
      private void CloseWindow()
      {
         if (_ModelWindow == null)
            return;

         if (_mainPresentationConductor.Contains(Constants.MAIN_REGION, _ModelWindow))
         {
            _mainPresentationConductor.RemoveViewModel(Constants.MAIN_REGION, _ModelWindow);
         }
      }

      /// <summary>
      /// The container argument is not used, and the Help command is added only when a view port
      /// exists.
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

      /// <summary>
      /// Opens the help manual path with its default handler, and any failure, such as a missing
      /// file, is ignored.
      /// </summary>
      private void HelpExecutedEvent(object sender, ExecutedRoutedEventArgs e)
      {
         try
         {
            System.Diagnostics.Process.Start(businessController.HelpManualPath);
         }
         catch
         { 
            // Do Nothing
         }
      }

      private void HelpCanExecuteEvent(object sender, CanExecuteRoutedEventArgs e)
      {
         e.CanExecute = true;
      }

      #endregion

      /// <summary>
      /// Raised with FeedbackEventArgs for feedback-zone traces and clears; in standalone mode the
      /// broker publishes it under the SendToError topic.
      /// </summary>
      public event EventHandler _sendToFeedBackZone;

      /// <summary>
      /// Setting the name also pushes it to the brand information resolved from the work item, so
      /// every assignment needs that instance to be registered.
      /// </summary>
      public string CurrentProjectName
      {
         get
         {
            return _CurrentProjectName;
         }
         set
         {
            _CurrentProjectName = value;
            IBrandInformation brand = this.WorkItem.GetInstance<IBrandInformation>();
            brand.ProjectName = _CurrentProjectName;
         }
      }

      #region Variables

      /// <summary>
      /// Catalog key for the product selector module, used by both Start and Dispose.
      /// </summary>
      private readonly string ProductSelectorModuleId = "http://zallanex-electric.com/2014/modules/SE.PSxBuilder.ProductSelector";
      private readonly string PSxSelectorExt = "PSxProfile";

      private WorkItem workItem;
      private readonly IShell _shell;
      private IViewPort viewPort;
      private ISelectionToolBusinessController businessController;

      private ExtensibilityScreenController extScreenController;

      private IEventBroker _eventBroker;

      private AlvatroRoutedCommand _saveCommand;
      private AlvatroRoutedCommand _openCommand;
      private AlvatroRoutedCommand _newCommand;
      private AlvatroRoutedCommand _printCommand;
      private AlvatroRoutedCommand _saveAsCommand;

      /// <summary>
      /// Backing field for CurrentProjectName; it stays null until a project is created, opened or
      /// saved.
      /// </summary>
      private string _CurrentProjectName;

      private SingleScreenController _screenController;

      private IPresentationConductor _mainPresentationConductor;

      /// <summary>
      /// Set once in the constructor from the application name.
      /// </summary>
      private readonly bool _useBuilderWorkbench;

      private SelectionToolViewModel _ModelWindow;

      private EventEnabler _userlogEvent;

      #endregion Variables
   }
}
