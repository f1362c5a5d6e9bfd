using System;
using System.ComponentModel;
using System.Windows;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    #region IViewModelBase

    /// <summary>
    /// ViewModel interface to commonalize the services of all the ViewModels derived from ViewModelBase
    /// </summary>
    public interface IViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Properties

        /// <summary>
        /// Model of the user interface
        /// </summary>
        ModelView DataModel { get; }

        #endregion

        #region Methods

        /// <summary>
        /// This method is provided for completing the initialization of the UI.
        /// </summary>
        void Update();


        /// <summary>
        /// Features for connecting the data access models to the GUI ViewModels
        /// </summary>
        void SetModel( ModelView model );

        /// <summary>
        /// Notifies that the value of a property has changed
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        void OnPropertyChanged(string propertyName);
        #endregion
    }

	#endregion
    #region IViewModel Not Controller Based

    /// <summary>
    /// ViewModel interface for Model.
    /// </summary>
    /// <typeparam name="TDataModel">Data Model type</typeparam>
    public interface IViewModelBase<TDataModel> : IViewModelBase
        where TDataModel : class
    {
        #region Properties

        /// <summary>
        /// Model of the user interface
        /// </summary>
        IModel<TDataModel> DataModel { get; }

        /// <summary>
        /// Data of the model bound to the user interface (Can be updated with the UpdateUI method)
        /// </summary>
        TDataModel Data { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Features for connecting the data access models to the GUI ViewModels
        /// </summary>
        void SetModel(IModel<TDataModel> model);

        #endregion
    }

    /// <summary>
    /// ViewModel interface for Model.
    /// </summary>
    /// <typeparam name="TSetupDataModel">Setup Data Model type</typeparam>
    /// <typeparam name="TDataModel">Data Model type</typeparam>
    public interface IViewModelBase<TSetupDataModel, TDataModel> : IViewModelBase<TDataModel>
        where TSetupDataModel : class
        where TDataModel : class
    {
        #region Properties

        /// <summary>
        /// Setup model of the user interface
        /// </summary>
        IModel<TSetupDataModel> SetupModel { get; }

        /// <summary>
        /// Data of the setup model bound to the user interface (Can be updated with the UpdateSetupUI method)
        /// </summary>
        TSetupDataModel SetupData { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Features for connecting the data access models to the GUI ViewModels
        /// </summary>
        void SetModel(IModel<TSetupDataModel> model);

        #endregion
    }

    #endregion
    #region IViewModel Controller Based

    /// <summary>
    /// ViewModel Controller Based Interface.
    /// </summary>
    /// <typeparam name="TSetupDataModel">Setup Data Model type</typeparam>
    /// <typeparam name="TDataModel">Data Model type</typeparam>
    /// <typeparam name="TController">Controller type</typeparam>
    public interface IViewModelBase<TSetupDataModel, TDataModel, TController> : IViewModelBase<TSetupDataModel, TDataModel>,
    IBasicMethods,
    IFileProcessingOld,
    IUIPiloting,
    IComponentManagement
        where TSetupDataModel : class
        where TDataModel : class
        where TController : IController
    {
        #region Properties

        /// <summary>
        /// The ViewModel's controller, served by ALVATRO.IoC Container
        /// <remarks>
        /// This object manages all business dependent code, keeping the ViewModel clean of Business model, hence the 'dumb'.
        /// </remarks>
        /// </summary>
        TController AlvatroController { get; }

        /// <summary>
        /// True when there are changes that have not been saved.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// False keeps the focus on this view.
        /// </summary>
        bool CanLooseFocus { get; set; }

        bool HasFocus { get; set; }

        /// <summary>
        /// Visibility of the view in WPF.
        /// </summary>
        Visibility ViewIsVisible { get; set; }
        #endregion

        
    }

	#endregion
}
