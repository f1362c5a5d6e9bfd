/*
 * Builds view model contracts in four layers, each extending the one before: a base over a
 * ModelView, a typed data model, a setup model, and a full screen contract. The full screen layer
 * adds a controller, flags and the lifecycle interfaces. Each generic level declares DataModel or
 * SetModel again with new types, so the member a call reaches depends on the static type of the
 * reference.
 */
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.EventArgs;
using System;
using System.ComponentModel;
using System.Windows;
using ALVATRO.ToolPattern.Presentation.Data;
using ModelView = ALVATRO.ToolPattern.Presentation.Data.ModelView;

namespace MELSALIO.Common.Interface.Helper
{
    public interface IViewModelBase : INotifyPropertyChanged, IDisposable
    {
        ModelView DataModel { get; }
        void Update();

        void SetModel(ModelView model);

        // Notify the user interface that a property has been updated
        void OnPropertyChanged(string propertyName);
    }

    public interface IViewModelBase<TDataModel> : IViewModelBase
        where TDataModel : class
    {
        /// <summary>
        /// This hides IViewModelBase.DataModel, which returns a ModelView. A class cannot have two
        /// public DataModel properties, so an implementation has to write at least one of them as
        /// an explicit interface member.
        /// </summary>
        IModel<TDataModel> DataModel { get; }
        TDataModel Data { get; }
        void SetModel(IModel<TDataModel> model);
    }

    public interface IViewModelBase<TSetupDataModel, TDataModel> : IViewModelBase<TDataModel>
        where TSetupDataModel : class
        where TDataModel : class
    {
        IModel<TSetupDataModel> SetupModel { get; }
        TSetupDataModel SetupData { get; }

        /// <summary>
        /// This overloads rather than replaces SetModel(IModel&lt;TDataModel&gt;), and the
        /// argument's static type picks which one runs. When both type arguments are the same, the
        /// two overloads have one signature and a call becomes ambiguous.
        /// </summary>
        void SetModel(IModel<TSetupDataModel> model);
    }

    /// <summary>
    /// Full screen view model: the models, the ALVATRO controller, the old file lifecycle, screen
    /// piloting and component lifecycle.
    /// </summary>
    public interface IViewModelBase<TSetupDataModel, TDataModel, TController> : IViewModelBase<TSetupDataModel, TDataModel>, IBasicMethods, IFileProcessingOld, IUIPiloting, IComponentManagement
        where TSetupDataModel : class
        where TDataModel : class
        where TController : ALVATRO.ToolPattern.Controllers.IController
    {
        TController AlvatroController { get; }

        bool IsDirty { get; set; }
        bool CanLooseFocus { get; set; }

        bool HasFocus { get; set; }

        Visibility ViewIsVisible { get; set; }
    }
}
