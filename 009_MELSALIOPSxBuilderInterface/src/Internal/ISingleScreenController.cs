/*
 * Declares the abstract base for a screen controller that ties together a state machine, a view
 * model, a data model, a settings model and a WPF view, each typed through the generic arguments.
 * Derived classes assign these through protected setters. They also implement the focus,
 * model-update and document operations (new, open, save, generate, check, close), and the
 * component lifecycle (init, start, stop, exit), mostly returning an IOperationResult. Several
 * properties hold no state of their own and read or write the view model directly.
 */
using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.External;
using MELSALIO.PSxBuilder.Resources;
using System;
using System.Windows;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Interface.Internal
{
    /// <summary>
    /// StateType and TriggerType must be value types implementing IComparable, IFormattable and
    /// IConvertible, which admits enums. Both serializer types must be reference types implementing
    /// IDataModel.
    /// </summary>
    public abstract class ISingleScreenController
    < StateType, TriggerType,
       SettingsSerializer, DataSerializer,
       ControllerInterface > :
        ScreenController
      , ISingleScreenControllerSimplifiedInterface
        where StateType : struct, IComparable, IFormattable, IConvertible
        where TriggerType : struct, IComparable, IFormattable, IConvertible
        where SettingsSerializer : class, IDataModel
        where DataSerializer : class, IDataModel
        where ControllerInterface : IController
    {
        public abstract string Name
        {
            get;
        }

        public virtual Boolean IsInitialized
        {
            get;
            protected set;
        }

        public virtual Boolean IsAccessible
        {
            get;
            set;
        }

        public virtual Boolean IsVisible
        {
            get;
            set;
        }

        public virtual String DisplayName
        {
            get
            {
                // Name is used as the resource key, so the text is looked up again on every read.
                return ResourceFinder.GetResource(Name);
            }
        }

        public virtual String RegionName
        {
            get;
            set;
        }

        /// <summary>
        /// This property and the next three forward to ViewModel. They throw a
        /// NullReferenceException until a derived class has assigned ViewModel.
        /// </summary>
        public Visibility ViewIsVisible
        {
            get
            {
                return ViewModel.ViewIsVisible;
            }
            set
            {
                ViewModel.ViewIsVisible = value;
            }
        }

        public Boolean HasFocus
        {
            get
            {
                return ViewModel.HasFocus;
            }
            set
            {
                ViewModel.HasFocus = value;
            }
        }


        /// <summary>
        /// Read-only here: whether focus may leave is decided entirely by the view model.
        /// </summary>
        public Boolean CanLooseFocus
        {
            get
            {
                return ViewModel.CanLooseFocus;
            }
        }



        public Boolean IsDirty
        {
            get
            {
                return ViewModel.IsDirty;
            }
            set
            {
                ViewModel.IsDirty = value;
            }
        }

        /// <summary>
        /// The protected setters mean only derived controllers assign the state machine, view
        /// model, models and view; other code sees them read-only.
        /// </summary>
        public virtual IStateMachine<StateType, TriggerType,
                                      SettingsSerializer, DataSerializer> StateMachine
        {
            get;
            protected set;
        }

        public virtual IViewModelBase<SettingsSerializer, DataSerializer,
                                          ControllerInterface> ViewModel
        {
            get;
            protected set;
        }

        public virtual IModel<DataSerializer> Model
        {
            get;
            protected set;
        }

        public virtual IModel<SettingsSerializer> Settings
        {
            get;
            protected set;
        }

        public virtual FrameworkElement View
        {
            get;
            protected set;
        }

        public abstract Boolean OnPutFocus();
        public abstract Boolean OnLeaveFocus();

        public abstract void UpdateModel();
        /// <summary>
        /// UpdateModel has a parameterless form and one taking a data model, while settings only
        /// have the form taking a model.
        /// </summary>
        public abstract void UpdateModel(IModel<DataSerializer> model);
        public abstract void UpdateSettingsModel(IModel<SettingsSerializer> model);



        public ISingleScreenController(WorkItem workItem)
            : base(workItem)
        {
        }
        /// <summary>
        /// The optional string parameters default to null, so callers may omit them and
        /// implementations receive null.
        /// </summary>
        public abstract IOperationResult New(String cpuReference = null);
        public abstract IOperationResult Open(String fileName = null);
        public abstract IOperationResult Convert(String fileName = null);
        public abstract IOperationResult Save(String fileName = null);
        public abstract IOperationResult Generate(String generationScenario = null);
        public abstract IOperationResult Check(String checkScenario = null);
        public abstract IOperationResult Close();
        public abstract IOperationResult OpenScreen(String editor);

        public abstract IOperationResult InitComponent(string fileName = null);
        public abstract IOperationResult StartComponent();
        public abstract IOperationResult StopComponent();

        /// <summary>
        /// promptUser is true when the caller omits it.
        /// </summary>
        public abstract IOperationResult ExitComponent(bool promptUser = true);
    }
}
