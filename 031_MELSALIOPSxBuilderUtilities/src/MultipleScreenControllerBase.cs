/*
 * Coordinates child single-screen controllers, kept in a dictionary keyed by each child's Name,
 * and presents them as one controller. Focus and visibility calls go to the child named by
 * CurrentScreen. File-processing and component-lifecycle calls go to every child and succeed when
 * at least one child succeeds. An optional Stateless state machine built by AddStateMachine from
 * an enum sits in front of screen opening: once StateMachine is set, OpenScreen fires that machine
 * and does not call the children. AddStateMachine must run before the non-generic
 * TriggerStateMachine, which relies on the state type it records.
 */
using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.External;
using MELSALIO.PSxBuilder.Resources;
using Stateless;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.WorkItems;


namespace MELSALIO.PSxBuilder.Utilities
{
    public abstract class MultipleScreenControllerBase<StateType, TriggerType, ControllerInterface> : ScreenController, ISingleScreenControllerSimplifiedInterface, IViewModelProperties, IBasicMethods, IFileProcessingOld, IUIPiloting, IComponentManagement where StateType : struct, IComparable, IFormattable, IConvertible where TriggerType : struct, IComparable, IFormattable, IConvertible where ControllerInterface : IController
    {
        /// <summary>
        /// Children keyed by Name. It is assigned only here and in the protected setter, which
        /// ignores null, so it is never null.
        /// </summary>
        private Dictionary<string, ISingleScreenControllerSimplifiedInterface> _SingleScreenControllerList;
        /// <summary>
        /// Set by AddStateMachine. The non-generic TriggerStateMachine uses it to close the generic
        /// overload, and while it is null that overload cannot be closed and the call returns
        /// false.
        /// </summary>
        private Type _StateType;
        /// <summary>
        /// Switch requested through IsAccessible's setter or computed by InitComponent; it is only
        /// one of the conditions IsAccessible's getter checks.
        /// </summary>
        private bool _AllowAccessibility;
        private bool _HasFocus;

        public abstract string Name
        {
            get;
        }
        public MultipleScreenControllerBase(WorkItem workItem) : base(workItem)
        {
            _SingleScreenControllerList = new Dictionary<string, ISingleScreenControllerSimplifiedInterface>();
        }

        #region IViewModelProperties

        public virtual bool IsInitialized
        {
            get;
            protected set;
        }
        public virtual bool IsAccessible
        {
            get
            {
                // True only when accessibility is allowed, the controller is initialized and at
                // least one child is registered. For example, allowed and initialized with an
                // empty dictionary still reads false.
                return (_AllowAccessibility) && (this.IsInitialized) && (_SingleScreenControllerList != null) && (_SingleScreenControllerList.Count != 0);
            }
            set
            {
                _AllowAccessibility = value;
            }
        }
        public virtual bool IsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Key of the child that receives focus and visibility calls. OpenScreen sets it before
        /// looking up the child, so an unknown name still becomes current even though that lookup
        /// then fails.
        /// </summary>
        public string CurrentScreen
        {
            get;
            protected set;
        }

        public Visibility ViewIsVisible
        {
            get
            {
                // A null or unknown current screen reads as collapsed; the setter checks it too.
                if ((_SingleScreenControllerList != null) && (CurrentScreen != null) && (_SingleScreenControllerList.ContainsKey(CurrentScreen)))
                    return _SingleScreenControllerList[CurrentScreen].ViewIsVisible;
                else
                    return Visibility.Collapsed;
            }
            set
            {
                // The setter also skips a registered key whose child is null.
                if ((_SingleScreenControllerList != null) && (CurrentScreen != null) && (_SingleScreenControllerList.ContainsKey(CurrentScreen)) && (_SingleScreenControllerList[CurrentScreen] != null))
                    _SingleScreenControllerList[CurrentScreen].ViewIsVisible = value;
            }
        }

        public bool HasFocus
        {
            get
            {
                return _HasFocus;
            }
            set
            {
                // Setting true also gives focus to the current child when it is registered;
                // setting false only clears the flag and leaves the child as it is.
                if (value)
                {
                    if ((CurrentScreen != null) && (_SingleScreenControllerList.ContainsKey(CurrentScreen)))
                        _SingleScreenControllerList[CurrentScreen].HasFocus = true;
                    _HasFocus = true;
                }
                else
                    _HasFocus = false;
            }
        }

        public bool CanLooseFocus
        {
            get
            {
                // Requires CurrentScreen to name a registered child. A null CurrentScreen throws
                // ArgumentNullException and an unknown name throws KeyNotFoundException.
                return _SingleScreenControllerList[CurrentScreen].CanLooseFocus;
            }
        }

        public bool IsDirty
        {
            get
            {
                // Dirty when any child is dirty; the setter writes the same value to every child.
                if (_SingleScreenControllerList != null)
                    return _SingleScreenControllerList.Any(v => v.Value.IsDirty);
                return false;
            }
            set
            {
                if (_SingleScreenControllerList != null)
                {
                    foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
                    {
                        controller.Value.IsDirty = value;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the resource keyed by the abstract Name.
        /// </summary>
        public virtual string DisplayName => ResourceFinder.GetResource(Name);


        #endregion IViewModelProperties

        #region IFileProcessing
        #endregion IFileProcessing
        #region IComponentManagement
        #endregion IComponentManagement

        /// <summary>
        /// Holds the Stateless.StateMachine created by AddStateMachine, stored as object. While it
        /// is non-null, OpenScreen goes through the state machine.
        /// </summary>
        public virtual object StateMachine { get; set; }

        public Dictionary<string, ISingleScreenControllerSimplifiedInterface> SingleScreenControllerList
        {
            get
            {
                return _SingleScreenControllerList;
            }
            // A null value is ignored. Otherwise IsInitialized becomes the AND of the children's
            // IsInitialized, which is true for an empty dictionary.
            protected set
            {
                if (value != null)
                {
                    _SingleScreenControllerList = value;
                    bool initialized = true;

                    foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
                    {
                        initialized &= controller.Value.IsInitialized;
                    }

                    IsInitialized = initialized;
                }
            }
        }
        /// <summary>
        /// Builds a machine with one configured entry per enum value. Each entry action calls a
        /// public method named open_screen_ followed by the value, passing the value's name, or
        /// InternalOpenScreen when there is no such method. Example: for an enum with Main and
        /// Settings, where only open_screen_Main(string) exists, entering Main invokes it with
        /// "Main", and entering Settings runs InternalOpenScreen("Settings"), which returns true.
        /// </summary>
        public Stateless.StateMachine<State, ScreenFlowTriggerEnum> AddStateMachine<State>(State initialState = default(State)) where State : struct, IComparable, IFormattable, IConvertible
        {
            Stateless.StateMachine<State, ScreenFlowTriggerEnum> ssm = new Stateless.StateMachine<State, ScreenFlowTriggerEnum>(initialState);
            // Declares that OpenScreen carries one string argument, which lets TriggerStateMachine
            // fire it as a typed trigger.
            ssm.SetTriggerParameters<string>(ScreenFlowTriggerEnum.OpenScreen);

            try
            {
                // Enum.GetValues throws for a State that is a struct but not an enum. The outer
                // catch then swallows the error and leaves the machine unconfigured, but it is
                // still stored.
                IEnumerable<State> states = Enum.GetValues(typeof(State)).Cast<State>();
                foreach (State state in states)
                {
                    try
                    {
                        // GetMethod returns null when no such method exists, so the following check
                        // throws and the catch configures the fallback entry action.
                        MethodInfo open_screen_method = GetType().GetMethod("open_screen_" + state);
                        if (open_screen_method == null)
                            throw new MissingMethodException();
                        // Each state only permits reentry on OpenScreen, so firing it keeps the
                        // current state and runs that state's entry action again.
                        ssm.Configure(state)
                        .OnEntry(() => open_screen_method.Invoke(this, new object[] { state.ToString() }))
                        .PermitReentry(ScreenFlowTriggerEnum.OpenScreen);
                    }
                    catch
                    {
                        ssm.Configure(state)
                        .OnEntry(() => InternalOpenScreen(state.ToString()))
                        .PermitReentry(ScreenFlowTriggerEnum.OpenScreen);
                    }
                }
            }
            catch
            {

            }

            // The machine is kept as object, and its state type is recorded separately so that the
            // non-generic trigger can rebuild the closed type.
            StateMachine = ssm;
            _StateType = typeof(State);
            return ssm;
        }

        /// <summary>
        /// Fires OpenScreen with the screen string. If State differs from the recorded type, the
        /// cast yields null and the call throws; exceptions are not caught here, and the method
        /// returns true only after Fire completes.
        /// </summary>
        public bool TriggerStateMachine<State>(string screen)
        {
            (StateMachine as Stateless.StateMachine<State, ScreenFlowTriggerEnum>).Fire(new Stateless.StateMachine<State, ScreenFlowTriggerEnum>.TriggerWithParameters<string>(ScreenFlowTriggerEnum.OpenScreen), screen);
            return true;
        }
        public bool TriggerStateMachine(string screen)
        {
            try
            {
                // Finds the public generic overload above and closes it over _StateType. Any
                // failure, including an exception thrown inside Fire and wrapped by Invoke, makes
                // the method return false.
                MethodInfo TriggerStateMachine_method = GetType().GetMethods().First(m => m.Name == "TriggerStateMachine" && m.IsGenericMethodDefinition).MakeGenericMethod(_StateType);
                return (bool)TriggerStateMachine_method.Invoke(this, new object[] { screen });
            }
            catch
            {
                return false;
            }
        }



        public void AddSingleScreenController(ISingleScreenControllerSimplifiedInterface singleScreenController)
        {
            // A child with the same Name replaces the earlier one. Unlike the property setter,
            // this does not recompute IsInitialized.
            _SingleScreenControllerList[singleScreenController.Name] = singleScreenController;
        }

        public bool OnPutFocus()
        {
            // A null or unknown CurrentScreen is skipped before indexing.
            if ((_SingleScreenControllerList != null) && (_SingleScreenControllerList.Count != 0) && (CurrentScreen != null) && (_SingleScreenControllerList.ContainsKey(CurrentScreen)) && (_SingleScreenControllerList[CurrentScreen] != null))
            {
                try
                {
                    // An exception from the child is swallowed and the method returns false.
                    return _SingleScreenControllerList[CurrentScreen].OnPutFocus();
                }
                catch
                {

                }
            }
            return false;
        }

        public bool OnLeaveFocus()
        {
            // Same guards as OnPutFocus; an exception from the child also yields false.
            if ((_SingleScreenControllerList != null) && (_SingleScreenControllerList.Count != 0) && (CurrentScreen != null) && (_SingleScreenControllerList.ContainsKey(CurrentScreen)) && (_SingleScreenControllerList[CurrentScreen] != null))
            {
                try
                {
                    return _SingleScreenControllerList[CurrentScreen].OnLeaveFocus();
                }
                catch
                {

                }
            }
            return false;
        }

        /// <summary>
        /// Each child is updated on its own, so one failure does not stop the remaining children.
        /// </summary>
        public void UpdateModel()
        {
            if ((_SingleScreenControllerList != null) && (_SingleScreenControllerList.Count != 0))
            {
                foreach (var controller in _SingleScreenControllerList)
                {
                    try
                    {
                        controller.Value.UpdateModel();
                    }
                    catch
                    {

                    };
                }
            }

        }

        /// <summary>
        /// Public entry point that runs the protected Start.
        /// </summary>
        public void StartController()
        {
            Start();
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Only a null screen triggers the update, and a named screen is ignored. A call with no
        /// argument binds to the parameterless overload, so this one runs only when an argument is
        /// given.
        /// </summary>
        public void UpdateModel(string screen = null)
        {
            if (screen == null)
                UpdateModel();

        }
        /// <summary>
        /// Successes are ORed: with three children where only one succeeds, the result is good, and
        /// an empty dictionary gives the error result. Children receive null rather than fileName,
        /// and each child must implement IFileProcessingOld or the cast yields null and the call
        /// throws.
        /// </summary>
        public IOperationResult New(string fileName = null)
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IFileProcessingOld).New(null).IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_NEW);

        }

        /// <summary>
        /// Same aggregation as New, calling Open on each child with null.
        /// </summary>
        public IOperationResult Open(string fileName = null)
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IFileProcessingOld).Open(null).IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);

        }

        /// <summary>
        /// Same aggregation as New, calling Convert on each child with null.
        /// </summary>
        public IOperationResult Convert(string fileName = null)
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IFileProcessingOld).Convert(null).IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_CONVERSION);

        }

        /// <summary>
        /// Same aggregation as New, calling Save on each child with null.
        /// </summary>
        public IOperationResult Save(string fileName = null)
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IFileProcessingOld).Save(null).IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_SAVE);

        }

        /// <summary>
        /// Same aggregation, but the scenario is passed through to each child.
        /// </summary>
        public IOperationResult Generate(string generationScenario = null)
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IFileProcessingOld).Generate(generationScenario).IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_GENERATION);

        }

        public IOperationResult Check(string checkScenario = null)
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                // Calls Check with the check scenario on each controller.
                succeeded |= (controller.Value as IFileProcessingOld).Check(checkScenario).IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_CHECK);

        }

        /// <summary>
        /// Close takes no argument; results are ORed as in the other file operations.
        /// </summary>
        public IOperationResult Close()
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IFileProcessingOld).Close().IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_NEW);
        }

        /// <summary>
        /// Fallback entry action for states with no open_screen_ method; it does nothing and
        /// returns true.
        /// </summary>
        public bool InternalOpenScreen(string screen)
        {
            return true;
        }

        /// <summary>
        /// With a state machine, the result depends only on TriggerStateMachine. Without one, a
        /// null editor opens the first child in dictionary order without changing CurrentScreen,
        /// and a named editor is made current and then looked up.
        /// </summary>
        public IOperationResult OpenScreen(string editor = null)
        {
            ISingleScreenControllerSimplifiedInterface controller = null;

            if (StateMachine != null)
            {
                if (TriggerStateMachine(editor))
                {
                    return OperationResult.GetGoodOperationResult();
                }
                else
                    return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_SCREEN_CHANGE);
            }
            else
            {
                if (editor == null)
                {
                    try
                    {
                        // With an empty dictionary, FirstOrDefault yields a pair with a null
                        // Value, so the call throws and the catch reports the error.
                        controller = _SingleScreenControllerList.FirstOrDefault().Value;
                        return (controller as IUIPiloting).OpenScreen();
                    }
                    catch
                    {
                        return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_SCREEN_CHANGE);
                    }

                }
                else
                {
                    try
                    {
                        CurrentScreen = editor;

                        controller = _SingleScreenControllerList[editor];
                        return (controller as IUIPiloting).OpenScreen();
                    }
                    catch
                    {
                        return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_SCREEN_CHANGE);
                    }
                }
            }
        }

        /// <summary>
        /// Runs Execute before initializing the children. Successes are ORed, and once any child
        /// has succeeded, each later child's IsAccessible is ANDed in. Example: A fails, B succeeds
        /// and is accessible, C fails and is inaccessible. A changes nothing, B keeps the flag
        /// true, and C turns it false because initialized stays true. On overall failure the flag
        /// is cleared and IsInitialized keeps its previous value.
        /// </summary>
        public IOperationResult InitComponent(string fileName = null)
        {

            bool initialized = false;
            _AllowAccessibility = true;

            Execute();

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                initialized |= (controller.Value as IComponentManagement).InitComponent(fileName).IsOperationSuccessful;
                if (initialized)
                {
                    _AllowAccessibility &= controller.Value.IsAccessible;
                }
            }

            if (initialized)
            {
                IsInitialized = true;
                return OperationResult.GetGoodOperationResult();
            }
            else
            {
                _AllowAccessibility = false;
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_INITIALIZATION);
            }
        }

        /// <summary>
        /// Same OR aggregation as the file operations, calling StartComponent on each child.
        /// </summary>
        public IOperationResult StartComponent()
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IComponentManagement).StartComponent().IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_START);

        }

        /// <summary>
        /// Same OR aggregation, calling StopComponent on each child.
        /// </summary>
        public IOperationResult StopComponent()
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IComponentManagement).StopComponent().IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_STOP);

        }

        /// <summary>
        /// Same OR aggregation; promptUser is passed to every child.
        /// </summary>
        public IOperationResult ExitComponent(bool promptUser = true)
        {
            bool succeeded = false;

            foreach (KeyValuePair<string, ISingleScreenControllerSimplifiedInterface> controller in _SingleScreenControllerList)
            {
                succeeded |= (controller.Value as IComponentManagement).ExitComponent(promptUser).IsOperationSuccessful;
            }

            if (succeeded)
                return OperationResult.GetGoodOperationResult();
            else
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_EXIT);

        }


    }
}
