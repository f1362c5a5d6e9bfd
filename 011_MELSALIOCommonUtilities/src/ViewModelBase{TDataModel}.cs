/*
 * Provides three view-model bases. The single-type one holds an IModel<TDataModel> and exposes its
 * Data, wrapping raw data in DefaultModel when it has no model. The two-type one adds a separate
 * setup model that is handled the same way. The three-type one derives from the controller-based
 * ViewModel and keeps a nested two-type instance; it passes its models, data, Update and Dispose
 * on to that instance. Its basic, file-processing, UI and component-management methods return
 * success without other work.
 */
using System.ComponentModel;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities.Model;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Represents the base class to develop view models.
    /// </summary>
    /// <typeparam name="TDataModel">The model the view model will bind to.</typeparam>
    public abstract class ViewModelBase<TDataModel> : ViewModelBase, IViewModelBase<TDataModel> where TDataModel : class
    {
        /// <summary>
        /// Constructor to retain the compatibility with the mecanism built with Prism.
        /// </summary>
        /// <param name="dataModel"></param>
        protected ViewModelBase(TDataModel dataModel)
        {
            // Raw data is always wrapped, so DataModel is non-null here even when dataModel is
            // null.
            DataModel = new DefaultModel<TDataModel>(dataModel);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model"></param>
        protected ViewModelBase(IModel<TDataModel> model)
        {
            DataModel = model;
        }

        #region IViewModel Implementation

        public IModel<TDataModel> DataModel
        {
            get; private set;
        }

        public virtual TDataModel Data
        {
            get
            {
                // Yields null while no model is set.
                return DataModel == null ? default(TDataModel) : DataModel.Data;
            }
        }

        public override void SetModel(ModelView model)
        {
            // The as cast stores null when the ModelView is not an IModel<TDataModel>, which drops
            // the previous model.
            DataModel = model as IModel<TDataModel>;
        }

        public void SetModel(IModel<TDataModel> model)
        {
            DataModel = model;
        }

        /// <summary>
        /// With no model, the data is wrapped in a DefaultModel and Update is not called. Otherwise
        /// the existing model's Data is replaced and Update refreshes the view.
        /// </summary>
        public virtual void SetData(TDataModel dataModel)
        {
            if (DataModel == null)
            {
                DataModel = new DefaultModel<TDataModel>(dataModel);
            }
            else
            {
                DataModel.Data = dataModel;
                Update();
            }
        }

        #endregion IViewModel Implementation
    }


    public class ViewModelBase<TSetupDataModel, TDataModel> : ViewModelBase<TDataModel>, IViewModelBase<TSetupDataModel, TDataModel>
        where TSetupDataModel : class
        where TDataModel : class
    {
        /// <summary>
        /// The setup model may be null; the three-type base passes null and may set it later.
        /// </summary>
        public ViewModelBase(IModel<TSetupDataModel> setupModel, IModel<TDataModel> model) : base(model)
        {
            SetupModel = setupModel;
        }

        public IModel<TSetupDataModel> SetupModel
        {
            get;
            private set;
        }

        public TSetupDataModel SetupData
        {
            get
            {
                // Null while no setup model is set, as with Data.
                return SetupModel == null ? default(TSetupDataModel) : SetupModel.Data;
            }
        }

        /// <summary>
        /// Replaces only the setup model; the inherited SetModel overloads replace the data model.
        /// </summary>
        public void SetModel(IModel<TSetupDataModel> model)
        {
            SetupModel = model;
        }
    }


    public abstract class ViewModelBase<TSetupDataModel, TDataModel, TController> : ViewModel<TController, IModel<TDataModel>>, IViewModelBase<TSetupDataModel, TDataModel, TController>,
        Interface.IBasicMethods, Interface.Application.IFileProcessingOld, Interface.IUIPiloting, Interface.IComponentManagement
        where TSetupDataModel : class
        where TDataModel : class
        where TController : IController
    {
        private readonly ViewModelBase<TSetupDataModel, TDataModel> _nestedViewModel;
        private readonly WorkItem _workItem;

        public ViewModelBase(TController controller, IModel<TDataModel> model) : base(controller, model)
        {
            AlvatroController = controller;
            // The nested instance starts with a null setup model. The four-argument constructor
            // sets it afterward through SetModel.
            _nestedViewModel = new ViewModelBase<TSetupDataModel, TDataModel>(null, model);
        }

        /// <summary>
        /// Chains to the public constructor, so the controller and nested view model are set up
        /// before the work item is stored.
        /// </summary>
        protected ViewModelBase(TController controller, IModel<TDataModel> model, WorkItem workItem) : this(controller, model)
        {
            _workItem = workItem;
        }

        protected ViewModelBase(TController controller, IModel<TSetupDataModel> setupModel, IModel<TDataModel> model, WorkItem workItem)
            : this(controller, model, workItem)
        {
            _nestedViewModel.SetModel(setupModel);
        }

        #region IViewModel Implementation

        public TController AlvatroController { get; private set; }

        public IModel<TSetupDataModel> SetupModel
        {
            get { return _nestedViewModel.SetupModel; }
        }

        /// <summary>
        /// Read from the nested instance, so the SetModel overloads below are what change it.
        /// </summary>
        public IModel<TDataModel> DataModel
        {
            get { return _nestedViewModel.DataModel; }
        }

        /// <summary>
        /// Explicit implementation returning the same nested model, typed as ModelView.
        /// </summary>
        ModelView IViewModelBase.DataModel
        {
            get { return _nestedViewModel.DataModel; }
        }

        /// <summary>
        /// Accessor to the Data of the view Model.
        /// </summary>
        public TSetupDataModel SetupData
        {
            get { return _nestedViewModel.SetupData; }
        }

        /// <summary>
        /// Accessor to the Data of the view Model.
        /// </summary>
        public TDataModel Data
        {
            get { return _nestedViewModel.Data; }
        }
       
        public bool IsDirty { get; set; }

        #endregion IViewModel Implementation

        /// <summary>
        /// Each SetModel overload changes only the nested instance, and DataModel, SetupModel, Data
        /// and SetupData all read from it.
        /// </summary>
        public void SetModel(IModel<TSetupDataModel> model)
        {
            _nestedViewModel.SetModel(model);
        }

        public void SetModel(ModelView model)
        {
            _nestedViewModel.SetModel(model);
        }

        public void SetModel(IModel<TDataModel> model)
        {
            _nestedViewModel.SetModel(model);
        }

        public void Update()
        {
            _nestedViewModel.Update();
            // An empty property name signals, by INotifyPropertyChanged convention, that all
            // properties changed, so every binding on this view model refreshes.
            OnPropertyChanged(string.Empty);
        }

        public void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        // IDisposable Members

        public void Dispose()
        {
            // Disposes only the nested view model.
            _nestedViewModel.Dispose();
        }

        # region IBasicMethods Members

        /// <summary>
        /// Every member from here to the last interface region returns success and ignores its
        /// argument.
        /// </summary>
        public Interface.Application.IOperationResult New(string cpuReference = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult Open(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult Convert(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult Save(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        # endregion

        #region IFileProcessing Members

        public Interface.Application.IOperationResult Generate(string generationScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult Check(string checkScenario = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult Close()
        {
            return OperationResult.GetGoodOperationResult();
        }

        #endregion


        #region IUIPiloting Members

        public Interface.Application.IOperationResult OpenScreen(string editor = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        #endregion

        #region IComponentManagement Members

        public Interface.Application.IOperationResult InitComponent(string fileName = null)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult StartComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult StopComponent()
        {
            return OperationResult.GetGoodOperationResult();
        }

        public Interface.Application.IOperationResult ExitComponent(bool promptUser = true)
        {
            return OperationResult.GetGoodOperationResult();
        }

        #endregion

        /// <summary>
        /// Plain auto-properties, so changing them raises no PropertyChanged.
        /// </summary>
        public bool CanLooseFocus { get; set; }

        public bool HasFocus { get; set; }

        public System.Windows.Visibility ViewIsVisible { get; set; }
    }
}
