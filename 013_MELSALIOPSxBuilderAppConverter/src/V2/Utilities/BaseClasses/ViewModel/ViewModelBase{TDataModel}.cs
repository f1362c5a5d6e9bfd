using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
	/// <summary>
	/// Base class for view-models that supports commanding, input validation,
	/// model updating, etc. Associates with model.
	/// </summary>
	/// <typeparam name="TDataModel"></typeparam>
	public abstract class ViewModelBase<TDataModel> : ViewModelBase, IViewModelBase<TDataModel>
		where TDataModel : class
	{
		protected ViewModelBase(TDataModel dataModel)
		{
			// Wraps the raw data in a DefaultModel so that DataModel is always an IModel.
			DataModel = new DefaultModel<TDataModel>(dataModel);
		}

		/// <summary>
		/// Creates a ViewModel
		/// </summary>
		/// <param name="model"></param>
		protected ViewModelBase(IModel<TDataModel> model)
		{
			DataModel = model;
		}

		/// <summary>
		/// Data model
		/// </summary>

        new public IModel<TDataModel> DataModel { get; private set; }

		public virtual TDataModel Data
		{
			get { return DataModel != null ? DataModel.Data : default(TDataModel); }
		}

		public override void SetModel(ModelView model)
		{
			// A model that is not an IModel of TDataModel becomes null, with no error.
			DataModel = model as IModel<TDataModel>;
		}

		public void SetModel(IModel<TDataModel> model)
		{
			DataModel = model;
		}

		public virtual void SetData(TDataModel dataModel)
		{
			// The first call only wraps the data and raises no notification; later calls replace
			// the data and refresh all bindings through Update.
			if (DataModel == null)
				DataModel = new DefaultModel<TDataModel>(dataModel);
			else
			{
				DataModel.Data = dataModel;
				Update();
			}
		}
	}

    /// <summary>
    /// Base class for view-models that supports commanding, input validation,
    /// model updating, etc. Associates with model.
    /// </summary>
    /// <typeparam name="TSetupDataModel"></typeparam>
    /// <typeparam name="TDataModel"></typeparam>
    public class ViewModelBase<TSetupDataModel, TDataModel> : ViewModelBase<TDataModel>, IViewModelBase<TSetupDataModel, TDataModel>
        where TSetupDataModel : class
        where TDataModel : class
    {
        /// <summary>
        /// Setup data model
        /// </summary>
        /// <param name="setupModel"></param>
        /// <param name="model"></param>
        public ViewModelBase(IModel<TSetupDataModel> setupModel, IModel<TDataModel> model)
            : base(model)
        {
            // Base constructor has already set DataModel; a null setup model makes SetupData
            // return default.
            SetupModel = setupModel;
        }

        /// <summary>
        /// Setup data model
        /// </summary>
        public IModel<TSetupDataModel> SetupModel { get; private set; }

        /// <summary>
        /// Setup data
        /// </summary>
        public TSetupDataModel SetupData
        {
            get { return SetupModel != null ? SetupModel.Data : default(TSetupDataModel); }
        }

        /// <summary>
        /// Overload on the setup type; if both type arguments are the same type, calls to SetModel
        /// become ambiguous at compile time.
        /// </summary>
        public void SetModel(IModel<TSetupDataModel> model)
        {
            SetupModel = model;
        }
    }
}
