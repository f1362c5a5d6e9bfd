#region Using

using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Event;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.PSxBuilder.Resources;
using Stateless;
using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Controllers;
using static System.String;

#endregion Using

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// Implementation of the state machine base. The class has a template with the different enum and model serializer. This allow
    /// to greatly simplify the state machine is one only need two states for example: see for example the state machine for the startup
    /// screen
    /// </summary>
    /// <typeparam name="StateEnum"></typeparam>
    /// <typeparam name="TriggerEnum"></typeparam>
    /// <typeparam name="SettingsModelSerializer"></typeparam>
    /// <typeparam name="DataModelSerializer"></typeparam>
    /// <typeparam name="ControllerInterface"></typeparam>
    public class StateMachineBase<StateEnum, TriggerEnum, SettingsModelSerializer, DataModelSerializer, ControllerInterface> :
        IStateMachine<StateEnum, TriggerEnum, SettingsModelSerializer, DataModelSerializer>, IEventPublisher
        where StateEnum : struct, IComparable, IFormattable, IConvertible
        where TriggerEnum : struct, IComparable, IFormattable, IConvertible
        where SettingsModelSerializer : class, IDataModel
        where DataModelSerializer : class, IDataModel
        where ControllerInterface : IController
    {
        #region State machine variables

        private bool AnErrorWasRaisedWhileSendingTrigger = false;

        /// <summary>
        /// Cannot Fire method without passing a parameter, so we encapsulated the call into a Lambda expression, see
        /// http://stackoverflow.com/questions/21871549/is-there-a-generic-way-to-fire-triggers
        /// </summary>
        protected Dictionary<TriggerEnum, StateMachine<StateEnum, TriggerEnum>.TriggerWithParameters<Dictionary<string, object>>> GenericFunctionArray;

        /// <summary>
        /// Controller of the MVC pattern
        /// </summary>
        protected ISingleScreenController<StateEnum, TriggerEnum, SettingsModelSerializer, DataModelSerializer, ControllerInterface> _Controller;
        /// <summary>
        /// State machine of the MVC pattern
        /// </summary>
        protected StateMachine<StateEnum, TriggerEnum> _StateMachine;

        private int NumberOfTrigger = 0;

        /// <summary>
        /// Public method to get the state of the state machine
        /// </summary>
        public StateEnum State
        {
            get => _StateMachine.State;
        }

        /// <summary>
        /// Get/Set the Settings model of the UI being managed by the state machine
        /// </summary>
        public IModel<SettingsModelSerializer> SettingsModel
        {
            // Reads and writes go through the controller, so the machine keeps no copy of its own.
            get { return _Controller.Settings; }
            set { _Controller.UpdateSettingsModel(value); }
        }

        /// <summary>
        /// Get/Set the Data model of the UI being managed by the state machine
        /// </summary>
        public IModel<DataModelSerializer> DataModel
        {
            // The setter replaces the model through the controller. save() relies on this when it
            // copies the view's model in.
            get { return _Controller.Model; }

            set
            {
                _Controller.UpdateModel(value);
            }
        }

        /// <summary>
        /// Get the View Model of the UI being managed by the state machine
        /// </summary>
        public IViewModelBase<SettingsModelSerializer, DataModelSerializer, ControllerInterface> ViewModel
        {
            get { return _Controller.ViewModel; }
        }

        #endregion State machine variables

        #region Observer pattern variable

        /// <summary>
        /// List of the subscribers of the events of the state machine
        /// </summary>
        private List<IEventSubscriber> _SubscriberList = new List<IEventSubscriber>();

        /// <summary>
        /// Name of the event publisher. By default it is the state machine name
        /// </summary>
        private string _eventPublisherName = Constants.STATE_MACHINE_PREFIX;

        #endregion Observer pattern variable

        #region Logger

        /// <summary>
        /// Logger of the SE logger
        /// </summary>
        protected ILogger log = ApplicationContext.Logger;

        /// <summary>
        /// SE.Environment class, mainly used in PSx Builder for
        /// finding the current culture info and for writing in the
        /// window status bar
        /// </summary>
        protected IEnvironment _env = ApplicationContext.Environment;

        #endregion Logger

        /// <summary>
        /// State machine base constructor. It gets the view associated, the initial state and the state machine by default
        /// !!! Caution: the enums (TriggerEnum and StateEnum) have to contain the 
        /// default values define in the DefaultTrigger/DefaultState file SE.PSxBuilder.Interface.Internal.DefaultTrigger
        /// </summary>
        public StateMachineBase(ISingleScreenController<StateEnum, TriggerEnum, SettingsModelSerializer, DataModelSerializer, ControllerInterface> controller,
            StateEnum InitialState = default(StateEnum))
        {
            // The publisher name is the prefix followed by the controller name, so each screen's
            // machine reports under its own name.
            _eventPublisherName += controller.Name;
            _Controller = controller;
            // The machine always starts in no_init, whatever value is passed in, so the first
            // trigger sent has to be init.
            InitialState = GetState(DefaultState.no_init);

            _StateMachine = new StateMachine<StateEnum, TriggerEnum>(InitialState);
            InitStateMachine();
        }

        #region Default Actions

        /// <summary>
        /// Action performed when no action is performed
        /// </summary>
        protected virtual bool no_init(Dictionary<string, object> args)
        {
            return true;
        }

        /// <summary>
        /// Action performed when the initialization is started
        /// </summary>
        protected virtual bool init(Dictionary<string, object> args)
        {
            // Any exception, including a missing FILE_NAME_PARAMETER key in a non-null args
            // dictionary, is turned into init_fail, which returns the machine to no_init.
            try
            {
                string filename = null;
                if (args != null)
                {
                    filename = args[Constants.FILE_NAME_PARAMETER] as string;
                }
                else
                {
                    // With no args, loading the settings and initializing the component are both
                    // skipped, yet the machine still moves on to wait_start. The return value is
                    // false.
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.init_success_or_wait));
                    return false;
                }

                // We try to set it to the default file Name
                filename = (filename == null) ? SettingsModel.DefaultFileName : filename;

                // A null name here means both the argument and SettingsModel.DefaultFileName were
                // null. Startup goes on without settings.
                if (filename == null)
                {
                    this.log.Debug("No settings file can be loaded since file name is null");
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.init_success_or_wait));
                    return false;
                }

                this.log.Debug("Loading preferences: " + filename);
                var LoadOperationResult = SettingsModel.Load(new FileEventArgs(filename));
                if (LoadOperationResult.IsOperationSuccessful)
                {
                    this.log.Debug(filename + " loaded.");
                }
                else
                {
                    // A failed settings load sends init_fail, so the machine goes back to no_init
                    // and needs another init.
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.init_fail));
                    return false;
                }

                // If no settings was loaded it is not cause to load a default one
                // still need to initialize the UI component
                var operationResult = ViewModel.InitComponent(filename);
                if (operationResult.IsOperationSuccessful)
                {
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.init_success_or_wait));
                    return true;
                }
                else
                {
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.init_fail));
                    return false;
                }
            }
            catch
            {
                this.PushTrigger(this.GetTrigger(DefaultTrigger.init_fail));
                return false;
            }
        }
        /// <summary>
        /// Action performed when the initialization was completed and the action is waiting to start
        /// </summary>
        protected virtual bool wait_start(Dictionary<string, object> args)
        {
            // Chaining start straight away means one init trigger carries the machine through
            // wait_start and start to waitTrigger.
            this.PushTrigger(this.GetTrigger(DefaultTrigger.start));

            return true;
        }
        /// <summary>
        /// Action performed when the initialization was completed and the action can start
        /// </summary>
        protected virtual bool start(Dictionary<string, object> args)
        {
            this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
            return true;
        }

        /// <summary>
        /// Action performed when waiting for a trigger
        /// </summary>
        protected virtual bool wait_trigger(Dictionary<string, object> args)
        {
            return true;
        }
        /// <summary>
        /// Action performed when a new screen needs to be created
        /// </summary>
        protected virtual bool create_new(Dictionary<string, object> args) => this.open(args);

        /// <summary>
        /// Action performed when a the main user interface needs to changed
        /// </summary>
        protected virtual bool open_ui(Dictionary<string, object> args)
        {
            try
            {
                string ScreenNameParameter = null;

                if (args != null)
                    ScreenNameParameter = args[Constants.SCREEN_NAME_PARAMETER] as string;

                // With no view model there is nothing to switch, but success is still pushed so
                // the machine goes back to waitTrigger. change_user_interface permits only
                // success.
                if (ViewModel == null)
                {
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
                    return false;
                }

                var retvalue = ViewModel.OpenScreen(ScreenNameParameter).IsOperationSuccessful;
                // Success is pushed even when OpenScreen fails. Only the return value reflects the
                // outcome.
                this.PushTrigger(this.GetTrigger(DefaultTrigger.success));

                return retvalue;
            }
            catch
            {
                log.Error("Error when changing UI");
                // Exceptions are logged and also end in success, because change_user_interface has
                // no fail transition.
                this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
            }
            return false;
        }

        /// <summary>
        /// Action performed when a data model file needs to be opened
        /// </summary>
        protected virtual bool open(Dictionary<string, object> args)
        {
            // A null args leaves fileName null, and Load is still attempted with it. The failure
            // message then shows DataModel.DefaultFileName.
            try
            {
                string fileName = null;
                if (args != null)
                {
                    fileName = args[Constants.FILE_NAME_PARAMETER] as string;
                }

                log.Debug("Loading model: " + fileName);
                var LoadOperationResult = DataModel.Load(new FileEventArgs(fileName));

                // The view model gets the newly loaded model and refreshes only after a successful
                // load.
                if (LoadOperationResult.IsOperationSuccessful)
                {
                    if (ViewModel != null)
                    {
                        ViewModel.SetModel(DataModel);
                        ViewModel.Update();
                    }

                    log.Debug(fileName + " loaded.");
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
                    return true;
                }
                else
                {
                    // Remove any DataModel that was created
                    DataModel.Data = null;

                    // fail leads to the error state. TRIGGER_NAME_PARAMETER tells error() to push
                    // success afterwards, which returns to waitTrigger.
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.fail), new Dictionary<string, object>()
                    {
                        { Constants.MESSAGE_PARAMETER, string.Format ("Cannot load file: {0}.", (fileName == null)? DataModel.DefaultFileName : fileName) },
                        { Constants.TRIGGER_NAME_PARAMETER, DefaultTrigger.success }
                    });
                    return false;
                }
            }
            catch
            {
                // Remove any DataModel that was created
                DataModel.Data = null;
                this.PushTrigger(this.GetTrigger(DefaultTrigger.fail), new Dictionary<string, object>()
                {
                    { Constants.MESSAGE_PARAMETER, string.Format ("Error while loading file in {0}.", this.EventPublisherName) },
                    { Constants.TRIGGER_NAME_PARAMETER, DefaultTrigger.success }
                });
                return false;
            }
        }

        /// <summary>
        /// Action performed when a data model file needs to be saved
        /// </summary>
        protected virtual bool save(Dictionary<string, object> args)
        {
            try
            {
                string filename = null;
                if (args != null)
                {
                    filename = args[Constants.FILE_NAME_PARAMETER] as string;
                }

                // When a view model exists, its model is first flushed with a null argument and
                // then replaces DataModel through the controller. The file write below then saves
                // what the view holds.
                if (ViewModel != null)
                {
                    // Get the model from view
                    var SaveOperationResult = ViewModel.DataModel.Save(null);

                    if (!SaveOperationResult.IsOperationSuccessful)
                    {
                        // Save failures go through save_complete_triggered instead of fail.
                        // save_complete_model runs error() with these args, so the message is
                        // logged and success returns the machine to waitTrigger.
                        this.PushTrigger(this.GetTrigger(DefaultTrigger.save_complete_triggered), new Dictionary<string, object>()
                        {
                            { Constants.MESSAGE_PARAMETER, string.Format ("Cannot save view oldModel for file: {0}.", (filename == null)? DataModel.DefaultFileName : filename)},
                            { Constants.TRIGGER_NAME_PARAMETER, DefaultTrigger.success }
                        });
                        return false;
                    }

                    DataModel = ViewModel.DataModel;
                }

                // filename may be null here. The message below then reports
                // DataModel.DefaultFileName.
                var FileSaveOperationResult = DataModel.Save(new FileEventArgs(filename));
                if (FileSaveOperationResult.IsOperationSuccessful)
                {
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
                    return true;
                }
                else
                {
                    this.PushTrigger(this.GetTrigger(DefaultTrigger.save_complete_triggered), new Dictionary<string, object>()
                    {
                        { Constants.MESSAGE_PARAMETER, string.Format ("Cannot save file: {0}.", (filename == null)? DataModel.DefaultFileName : filename)},
                        { Constants.TRIGGER_NAME_PARAMETER, DefaultTrigger.success }
                    });
                    return false;
                }
            }
            catch
            {
                this.PushTrigger(this.GetTrigger(DefaultTrigger.save_complete_triggered), new Dictionary<string, object>()
                {
                    { Constants.MESSAGE_PARAMETER, string.Format ("Error while loading file in {0}.", this.EventPublisherName)},
                    { Constants.TRIGGER_NAME_PARAMETER, DefaultTrigger.success }
                });
                return false;
            }
        }

        /// <summary>
        /// Action performed when generation of the main data model file needs to be started
        /// </summary>
        protected virtual bool generate(Dictionary<string, object> args)
        {
            this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
            return true;
        }

        /// <summary>
        /// Action perfomed when a checking of the current file is started
        /// </summary>
        protected virtual bool check(Dictionary<string, object> args)
        {
            this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
            return true;
        }
        /// <summary>
        /// Action performed when the current data file needs to be closed
        /// </summary>
        protected virtual bool close(Dictionary<string, object> args)
        {
            // Only the data is dropped. The model object and the view model stay attached.
            DataModel.Data = null;
            this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
            return true;
        }
        /// <summary>
        /// Action performed when the whole PSx Buildder application is ready to be closed
        /// </summary>
        protected virtual bool stop(Dictionary<string, object> args)
        {
            // Moves straight on from stop to try_to_exit, whose entry action runs exit().
            this.PushTrigger(this.GetTrigger(DefaultTrigger.try_to_exit));
            return true;
        }

        /// <summary>
        /// Action performed to exit the user interface managed by the state machine. The main screen closed means the application exited
        /// </summary>
        protected virtual bool exit(Dictionary<string, object> args)
        {
            try
            {
                // exit_triggered takes try_to_exit back to no_init, so after the base exit flow
                // the machine needs init again. The exit_accepted branch is only reached if a
                // derived class fires it.
                this.PushTrigger(this.GetTrigger(DefaultTrigger.exit_triggered));
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Prompt the user if he wants to save before exiting the application
        /// </summary>
        protected virtual bool prompt_user(Dictionary<string, object> args)
        {
            try
            {
                // exit_triggered goes from exit_accepted to no_init. Both paths push it, so the
                // exit flow always ends in no_init.
                this.PushTrigger(this.GetTrigger(DefaultTrigger.exit_triggered));
            }
            catch
            {
                this.PushTrigger(this.GetTrigger(DefaultTrigger.exit_triggered));
            }
            return true;
        }

        /// <summary>
        /// Save a model file before exiting the user interface managed by the state machine. The main screen closed means the application exited
        /// </summary>
        protected virtual bool save_before_exit(Dictionary<string, object> args)
        {
            try
            {
                // Both paths push exit_triggered, which leads from no_exit to no_init.
                this.PushTrigger(this.GetTrigger(DefaultTrigger.exit_triggered));
            }
            catch
            {
                this.PushTrigger(this.GetTrigger(DefaultTrigger.exit_triggered));
            }
            return true;
        }
        /// <summary>
        /// Action performed when an error occured
        /// </summary>
        protected virtual bool error(Dictionary<string, object> args)
        {
            // The flag is set first, so SendTrigger reports failure even if the recovery below
            // succeeds.
            try
            {
                this.AnErrorWasRaisedWhileSendingTrigger = true;
                if (args == null)
                {
                    throw new ArgumentNullException(nameof(args));
                }

                // The fail and save_complete_triggered producers always put DefaultTrigger.success
                // here, which sends the machine back to waitTrigger. A missing key or a value that
                // is not a DefaultTrigger throws, and the catch below falls back to success.
                TriggerEnum trigger = this.GetTrigger((DefaultTrigger)args[Constants.TRIGGER_NAME_PARAMETER]);
                string message = args[Constants.MESSAGE_PARAMETER] as string;
                if (message != null)
                {
                    this.log.Debug(message);
                }
                else
                {
                    this.log.Debug($"Error in state machine: { this.EventPublisherName }");
                }

                if (trigger.Equals(null))
                {
                    throw new InvalidOperationException();
                }

                this.PushTrigger(trigger);
            }
            catch
            {
                // Whatever went wrong, success is pushed so the machine does not stay in an error
                // or *_complete state. Those states only permit success.
                this.log.Debug("STATE MACHINE ERROR: Fall back to a default state (check error method)");
                this.PushTrigger(this.GetTrigger(DefaultTrigger.success));
            }

            return true;
        }


        #endregion  Default Actions

        #region Custom actions & Initialization

        /// <summary>
        /// Add a new state with its corresponding actions and allowed transitions
        /// </summary>
        /// <param name="state">State to be added</param>
        /// <param name="OnEntryFromTriggerDictionary">Actions performed when entering the state, by trigger</param>
        /// <param name="AllowedTransitions">Array of the transition from the state</param>
        /// <returns>True if the state was configured, false otherwise</returns>
        public bool AddState(StateEnum state, Dictionary<TriggerEnum, Func<Dictionary<string, object>, bool>> OnEntryFromTriggerDictionary, Dictionary<TriggerEnum, StateEnum> AllowedTransitions)
        {
            try
            {
                // Configure returns the existing configuration when the state is already set up.
                // The actions and permits given here are added to the defaults from
                // InitStateMachine.
                var config = _StateMachine.Configure(state);

                foreach (var trigger in OnEntryFromTriggerDictionary)
                {
                    // Each trigger key must exist in GenericFunctionArray. A key that is not found
                    // throws, and the method then returns false. Any actions and transitions added
                    // before that point stay in place.
                    config.OnEntryFrom(GenericFunctionArray[trigger.Key], (args) => {
                        trigger.Value.Method.Invoke(this, new object[] { args });
                    });
                }

                foreach (var transition in AllowedTransitions)
                {
                    // Stateless rejects a transition that is permitted twice for the same trigger.
                    // That exception is also reported as false.
                    config.Permit(transition.Key, transition.Value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Initialize the state machine with the states and transitions
        /// </summary>
        public virtual void InitStateMachine()
        {
            #region Init GenericFunction Array

            // Every trigger is registered with a dictionary parameter, so Fire can always pass the
            // argument dictionary, even when it is null. An action only runs when its state is
            // entered through the trigger named in its OnEntryFrom.
            GenericFunctionArray = new Dictionary<TriggerEnum, StateMachine<StateEnum, TriggerEnum>.TriggerWithParameters<Dictionary<string, object>>>();

            // Every value of TriggerEnum gets an entry, including custom ones, so any trigger a
            // derived class fires or uses in AddState can be looked up in GenericFunctionArray.
            var enumValueArray = Enum.GetValues(typeof(TriggerEnum));

            foreach (TriggerEnum trigger in enumValueArray)
            {
                GenericFunctionArray[trigger] = _StateMachine.SetTriggerParameters<Dictionary<string, object>>(trigger);
            }
            #endregion

            // The base graph is: no_init -init-> init -> wait_start -> start -> waitTrigger. From
            // waitTrigger, each user action goes to its own state and comes back on success, and
            // stop leads through try_to_exit back to no_init.
            _StateMachine
                .Configure(GetState(DefaultState.no_init)) //Initial status
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.exit_triggered)], args =>
                {
                    no_init(args);
                })
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.init_fail)], args =>
                {
                    no_init(args);
                })
                .Permit(GetTrigger(DefaultTrigger.init), GetState(DefaultState.init));

            _StateMachine
                .Configure(GetState(DefaultState.init))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.init)], args =>
                {
                    init(args);
                })
                .Permit(GetTrigger(DefaultTrigger.init_success_or_wait), GetState(DefaultState.wait_start))
                .Permit(GetTrigger(DefaultTrigger.init_fail), GetState(DefaultState.no_init));

            _StateMachine
                .Configure(GetState(DefaultState.wait_start))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.init_success_or_wait)], args =>
                {
                    wait_start(args);
                })
                .Permit(GetTrigger(DefaultTrigger.start), GetState(DefaultState.start))
                .Permit(GetTrigger(DefaultTrigger.try_to_exit), GetState(DefaultState.try_to_exit));

            _StateMachine
                .Configure(GetState(DefaultState.start))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.start)], args =>
                {
                    start(args);
                })
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.new_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.new_triggered)], args =>
                {
                    create_new(args);
                })
                .Permit(GetTrigger(DefaultTrigger.fail), GetState(DefaultState.error))
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.open_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.open_triggered)], args =>
                {
                    open(args);
                })
                .Permit(GetTrigger(DefaultTrigger.fail), GetState(DefaultState.error))
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.waitTrigger))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.success)], args =>
                {
                    wait_trigger(args);
                })
                .Permit(GetTrigger(DefaultTrigger.new_triggered), GetState(DefaultState.new_model))
                .Permit(GetTrigger(DefaultTrigger.open_triggered), GetState(DefaultState.open_model))
                .Permit(GetTrigger(DefaultTrigger.save_triggered), GetState(DefaultState.save_model))
                .Permit(GetTrigger(DefaultTrigger.generate_triggered), GetState(DefaultState.generate_model))
                .Permit(GetTrigger(DefaultTrigger.check_triggered), GetState(DefaultState.check_model))
                .Permit(GetTrigger(DefaultTrigger.close), GetState(DefaultState.close_model))
                .Permit(GetTrigger(DefaultTrigger.ui_triggered), GetState(DefaultState.change_user_interface))
                .Permit(GetTrigger(DefaultTrigger.stop), GetState(DefaultState.stop));

            _StateMachine
                .Configure(GetState(DefaultState.change_user_interface))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.ui_triggered)], args =>
                {
                    open_ui(args);
                })
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.generate_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.generate_triggered)], args =>
                {
                    generate(args);
                })
                .Permit(GetTrigger(DefaultTrigger.generate_complete_triggered), GetState(DefaultState.generate_complete_model))
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.check_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.check_triggered)], args =>
                {
                    check(args);
                })
                .Permit(GetTrigger(DefaultTrigger.check_complete_triggered), GetState(DefaultState.check_complete_model))
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.save_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.save_triggered)], args =>
                {
                    save(args);
                })
                .Permit(GetTrigger(DefaultTrigger.save_complete_triggered), GetState(DefaultState.save_complete_model))
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.close_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.close)], args =>
                {
                    close(args);
                })
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.stop))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.stop)], args =>
                {
                    stop(args);
                })
                .Permit(GetTrigger(DefaultTrigger.try_to_exit), GetState(DefaultState.try_to_exit));

            _StateMachine
                .Configure(GetState(DefaultState.try_to_exit))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.try_to_exit)], args =>
                {
                    exit(args);
                })
                .Permit(GetTrigger(DefaultTrigger.exit_accepted), GetState(DefaultState.exit_accepted))
                .Permit(GetTrigger(DefaultTrigger.exit_triggered), GetState(DefaultState.no_init));


            _StateMachine
                .Configure(GetState(DefaultState.exit_accepted))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.exit_accepted)], args =>
                {
                    prompt_user(args);
                })
                .Permit(GetTrigger(DefaultTrigger.no_exit), GetState(DefaultState.no_exit))
                .Permit(GetTrigger(DefaultTrigger.exit_triggered), GetState(DefaultState.no_init));

            _StateMachine
                .Configure(GetState(DefaultState.no_exit))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.no_exit)], args =>
                {
                    save_before_exit(args);
                })
                .Permit(GetTrigger(DefaultTrigger.exit_triggered), GetState(DefaultState.no_init))
                .Permit(GetTrigger(DefaultTrigger.save_complete_triggered), GetState(DefaultState.save_complete_model));

            _StateMachine
                .Configure(GetState(DefaultState.error))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.fail)], args =>
                {
                    error(args);
                })
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            // The save, generate and check "complete" states all reuse error(). Their producers
            // must pass MESSAGE_PARAMETER and TRIGGER_NAME_PARAMETER, or error() falls back to
            // success.
            _StateMachine
                .Configure(GetState(DefaultState.save_complete_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.save_complete_triggered)], args =>
                {
                    error(args);
                })
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.generate_complete_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.generate_complete_triggered)], args =>
                {
                    error(args);
                })
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));

            _StateMachine
                .Configure(GetState(DefaultState.check_complete_model))
                .OnEntryFrom(GenericFunctionArray[GetTrigger(DefaultTrigger.check_complete_triggered)], args =>
                {
                    error(args);
                })
                .Permit(GetTrigger(DefaultTrigger.success), GetState(DefaultState.waitTrigger));
        }

        #endregion Custom actions & Initialization

        #region Trigger management

        /// <summary>
        /// NumberOfTrigger counts triggers that are queued or still running. Only the push that
        /// raises it from 0 to 1 starts processing. A push made from inside a running action is
        /// only queued, so the current Fire finishes before the next trigger runs.
        /// </summary>
        private void PushTrigger(TriggerEnum trigger, Dictionary<string, object> parameters = null)
        {
            // Example: SendTrigger(init) raises the count to 1 and runs at once. The init action
            // then pushes init_success_or_wait, which raises the count to 2 and waits in the queue
            // until init's state change has been raised.
            NumberOfTrigger++;
            TriggerQueue.Enqueue(new KeyValuePair<TriggerEnum, Dictionary<string, object>>(trigger, parameters));
            
            if (NumberOfTrigger == 1)
                PopTrigger();
        }
        /// <summary>
        /// The queue is drained by recursion: InternalSendTrigger raises an event, and RaiseEvent
        /// calls PopTrigger again for the next item. The count is lowered only as this chain
        /// unwinds, so it returns to 0 only after the whole chain of follow-up triggers has run.
        /// </summary>
        private void PopTrigger()
        {
            // An empty queue ends the chain, so a trigger with no follow-up leaves the machine in
            // its current state, usually waitTrigger.
            if (TriggerQueue.Count > 0)
            {
                var trigger = TriggerQueue.Dequeue();
                InternalSendTrigger(trigger.Key, trigger.Value);
                NumberOfTrigger--;
            }
        }

        /// <summary>
        /// The error flag is cleared before the push and read after the whole chain has run. The
        /// result is therefore false if any trigger in the chain could not be accommodated, or if
        /// an error-handling state was entered.
        /// </summary>
        public bool SendTrigger(TriggerEnum trigger, Dictionary<string, object> parameters = null)
        {
            AnErrorWasRaisedWhileSendingTrigger = false;
            PushTrigger(trigger, parameters);
            
            return !AnErrorWasRaisedWhileSendingTrigger;
        }

        Queue<KeyValuePair<TriggerEnum, Dictionary<string, object>>> TriggerQueue = new Queue<KeyValuePair<TriggerEnum, Dictionary<string, object>>>();

        /// <summary>
        /// In Stateless the entry action of the target state runs inside Fire, so any triggers that
        /// action pushes are already queued when Fire returns.
        /// </summary>
        private void InternalSendTrigger(TriggerEnum trigger, Dictionary<string, object> parameters = null)
        {
            try
            {
                var prevState = _StateMachine.State;
                _StateMachine.Fire<Dictionary<string, object>>(GenericFunctionArray[trigger], parameters);

                // If the state did not change, the trigger is reported as not accommodated, which
                // also sets the error flag in RaiseEvent.
                if (_StateMachine.State.Equals(prevState))
                    this.RaiseEvent(new BuilderEvent(ErrorEnum.NOTIFICATION_CANNOT_CHANGE_STATE, null, null).NewEventFormat);
                else
                    this.RaiseEvent(new BuilderEvent(ErrorEnum.NOTIFICATION_STATE_CHANGED, null, trigger.ToString()).NewEventFormat);
            }
            catch (Exception me)
            {
                // Firing a trigger that the current state does not permit makes Stateless throw.
                // The exception is turned into the same "cannot accommodate" event, so the queue
                // keeps draining instead of stopping.
                this.RaiseEvent(new BuilderEvent(ErrorEnum.NOTIFICATION_CANNOT_CHANGE_STATE, null, me.Message).NewEventFormat);
            }
        }

        /// <summary>
        /// Enum.Parse throws ArgumentException when the name is missing. This is why StateEnum and
        /// TriggerEnum must contain every DefaultState and DefaultTrigger name, or the constructor
        /// fails.
        /// </summary>
        private static T GetEnumFromName<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }

        public StateEnum GetState(DefaultState state)
        {
            return GetEnumFromName<StateEnum>(state.ToString());
        }

        public TriggerEnum GetTrigger(DefaultTrigger trigger)
        {
            return GetEnumFromName<TriggerEnum>(trigger.ToString());
        }

        /// <summary>
        /// The name is NOTIFICATION_PREFIX followed by the trigger name, so ErrorEnum must hold a
        /// member with that combined name.
        /// </summary>
        private static ErrorEnum GetEventType(TriggerEnum trigger)
        {
            return GetEnumFromName<ErrorEnum>(Constants.NOTIFICATION_PREFIX + trigger.ToString());
        }

        #endregion Trigger management

        #region EventPublisher Implementation

        /// <summary>
        /// Name of the event publisher, by default the state machine name
        /// </summary>
        public string EventPublisherName
        {
            get { return (this._eventPublisherName); }
        }

        /// <summary>
        /// Allow the state machine to raise an event, trigger for the event subscribe
        /// </summary>
        /// <param name="theEvent"></param>
        public void RaiseEvent(IEvent theEvent)
        {
            // Subscribers hear about a step before the next queued trigger runs, so they see the
            // steps in the order they happen.
            foreach (var subscriber in _SubscriberList)
            {
                subscriber.NotifyEvent(theEvent);
            }

            // Only the two state machine outcome events move the queue forward. Any other event a
            // derived class raises leaves the queue untouched.
            if (theEvent.Message == ErrorEnum.NOTIFICATION_STATE_CHANGED.ToString() || 
                theEvent.Message == ErrorEnum.NOTIFICATION_CANNOT_CHANGE_STATE.ToString())
            {
                if (theEvent.Message == ErrorEnum.NOTIFICATION_CANNOT_CHANGE_STATE.ToString())
                    this.AnErrorWasRaisedWhileSendingTrigger = true;

                PopTrigger();
            }
        }

        /// <summary>
        /// Subscribe an event handler to the state machine, the publisher
        /// </summary>
        /// <param name="subscriber"></param>
        /// <returns></returns>
        public bool Subscribe(IEventSubscriber subscriber)
        {
            // No duplicate check is made. A subscriber added twice is notified twice, and each
            // UnSubscribe call removes only one entry.
            _SubscriberList.Add(subscriber);
            return true;
        }

        /// <summary>
        /// Unsubscribe an event handler from the state machine, the publisher
        /// </summary>
        /// <param name="subscriber"></param>
        /// <returns></returns>
        public bool UnSubscribe(IEventSubscriber subscriber)
        {
            _SubscriberList.Remove(subscriber);
            return true;
        }
        #endregion EventPublisher Implementation
    }
}
