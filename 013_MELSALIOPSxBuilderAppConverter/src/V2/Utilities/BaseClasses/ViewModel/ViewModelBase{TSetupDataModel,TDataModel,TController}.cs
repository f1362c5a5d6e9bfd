/*
 * Combines an ALVATRO view model bound to a controller and a data model with an inner view model
 * that holds the setup and data models. Model and data properties, SetModel, Update, Dispose and
 * property-name checks all go through the inner view model. The outer class keeps the controller
 * and the dirty, focus and visibility flags as plain fields. The file, screen and component
 * operations accept their arguments and return a good result without doing anything. The
 * constructors chain from four arguments down to two, so the inner view model exists before any of
 * them uses it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
    public abstract class ViewModelBase<TSetupDataModel, TDataModel, TController> : ViewModel<TController, IModel<TDataModel>>, IViewModelBase<TSetupDataModel, TDataModel, TController>
        where TSetupDataModel : class
        where TDataModel : class
        where TController : IController
    {
        #region members

        /// <summary>
        /// Created in the two-argument constructor and never replaced; every model and data getter
        /// reads through it.
        /// </summary>
        private readonly ViewModelBase<TSetupDataModel, TDataModel> _nestedViewModel;
        private readonly WorkItem _workItem;
        private TController _alvatroController;

        private bool _isDirty;                // Is there unsaved changes in View?
        private bool _canLooseFocus;          // If there is unsaved changes, is it possible to loose focus?
        private bool _hasFocus;               // Does this view currently hold the focus?
        private Visibility _viewIsVisible;    // Is the view visible?
        #endregion

        #region Constructors

        /// <summary>
        /// The nested view model gets no controller; this class keeps the controller itself in
        /// AlvatroController.
        /// </summary>
        public ViewModelBase(TController controller, IModel<TDataModel> model) : base(controller, model)
        {
            AlvatroController = controller;

            // The same model instance goes to both the base class and the inner view model.
            _nestedViewModel = new ViewModelBase<TSetupDataModel, TDataModel>(null, model);
        }

        protected ViewModelBase(TController controller, IModel<TDataModel> model, WorkItem workItem) : this(controller, model)
        {
            _workItem = workItem;
        }

        protected ViewModelBase(TController controller, IModel<TSetupDataModel> setupModel, IModel<TDataModel> model, WorkItem workItem) : this(controller, model, workItem)
        {
            // Runs after the chained constructors, so _nestedViewModel already exists and holds
            // the data model; this adds the setup model to it.
            _nestedViewModel.SetModel(setupModel);
        }
        #endregion

        #region Properties
        public TController AlvatroController
        {
            get { return _alvatroController; }
            private set { _alvatroController = value; }
        }
        public IModel<TSetupDataModel> SetupModel
        {
            get { return _nestedViewModel.SetupModel; }
        }
        public IModel<TDataModel> DataModel
        {
            get { return _nestedViewModel.DataModel; }
        }
        /// <summary>
        /// Explicit interface member for IViewModelBase; it reads the same inner DataModel as the
        /// public property.
        /// </summary>
        ModelView IViewModelBase.DataModel
        {
            get { return _nestedViewModel.DataModel; }
        }
        public TSetupDataModel SetupData
        {
            get { return _nestedViewModel.SetupData; }
        }
        public TDataModel Data
        {
            get { return _nestedViewModel.Data; }
        }

        /// <summary>
        /// These four setters raise no PropertyChanged, so bound views see new values only after a
        /// notification such as the one Update raises.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        public bool CanLooseFocus
        {
            get { return _canLooseFocus; }
            set { _canLooseFocus = value; }
        }

        public bool HasFocus
        {
            get { return _hasFocus; }
            set { _hasFocus = value; }
        }

        public Visibility ViewIsVisible
        {
            get { return _viewIsVisible; }
            set { _viewIsVisible = value; }
        }
        #endregion

        #region Public Methods
        public void SetModel(IModel<TSetupDataModel> model)
        {
            _nestedViewModel.SetModel(model);
        }
        /// <summary>
        /// Passes the ModelView to the inner view model through its ViewModelBase type.
        /// </summary>
        public void SetModel(ModelView model)
        {
            ((ViewModelBase)_nestedViewModel).SetModel(model);
        }

        public void SetModel(IModel<TDataModel> model)
        {
            ((ViewModelBase<TDataModel>)_nestedViewModel).SetModel(model);
        }
        /// <summary>
        /// The inner view model updates first; the empty property name then skips name verification
        /// and tells WPF bindings that all properties changed.
        /// </summary>
        public void Update()
        {
            _nestedViewModel.Update();
            OnPropertyChanged(string.Empty);
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Hides the base method so names are verified against this outer object through the inner
        /// view model's check; null or empty names skip verification.
        /// </summary>
        public new void OnPropertyChanged(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                _nestedViewModel.VerifyPropertyName(propertyName, this);
            }
            base.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Only the inner view model is disposed here.
        /// </summary>
        public void Dispose()
        {
            _nestedViewModel.Dispose();
        }
        #endregion

        #region IFileProcessing
        /// <summary>
        /// This and the other file operations ignore the file name or scenario and return a good
        /// result, so callers cannot tell whether anything happened.
        /// </summary>
        public IOperationResult New(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult Open(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult Convert(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult Save(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult Generate(string generationScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult Check(string checkScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult Close()
        {
            return OperationResult.GetGoodOperationResult();
        }
        #endregion
        #region IUIPiloting
        /// <summary>
        /// Ignores the editor name and opens nothing.
        /// </summary>
        public IOperationResult OpenScreen(string editor = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        #endregion
        #region IComponentManagement
        /// <summary>
        /// Component lifecycle calls, including ExitComponent with promptUser, do no work and
        /// always succeed.
        /// </summary>
        public IOperationResult InitComponent(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult StartComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult StopComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }
        public IOperationResult ExitComponent(bool promptUser = true)
        {
            return OperationResult.GetGoodOperationResult();
        }
        #endregion
    }
}
