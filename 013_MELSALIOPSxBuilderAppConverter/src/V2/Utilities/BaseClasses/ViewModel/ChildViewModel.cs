using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
	/// <summary>
	/// View-model base class for view-models that support parent child relationship
	/// </summary>
	/// <typeparam name="ModelType_"></typeparam>
	/// <typeparam name="ParentViewModelType_"></typeparam>
	public abstract class ChildViewModel<ModelType_, ParentViewModelType_> : GenericViewModel<ModelType_>
		where ModelType_ : class
		where ParentViewModelType_ : class
	{
		#region Fields

		private ParentViewModelType_ _parentViewModel = default(ParentViewModelType_);

		#endregion //Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChildViewModel class
		/// </summary>
		protected ChildViewModel()
		{
		}
		#endregion // Constructors

		/// <summary>
		/// Intended to be called before AttachModel; the second assert checks that order in debug
		/// builds only.
		/// </summary>
		public void AttachParent(ParentViewModelType_ parentViewModel)
		{
			Debug.Assert(parentViewModel != null);
			Debug.Assert(this.Model == null, "The parent view-model must always be set before the model");

			// This branch throws only for a null parent, even though the message speaks of an
			// existing parent. Calling this again with another parent replaces the first one.
			if (parentViewModel == null)
			{
				throw new System.InvalidOperationException(
					"A parent view-model has already been attached to this model-view.");
			}

			_parentViewModel = parentViewModel;

			this.OnParentAttached(_parentViewModel);
		}

		/// <summary>
		/// Runs after the parent field is set, so Parent is already valid inside the override.
		/// </summary>
		protected virtual void OnParentAttached(ParentViewModelType_ parentViewModel)
		{
		}

		/// <summary>
		/// Gets the parent view-model.
		/// </summary>
		public ParentViewModelType_ Parent
		{
			get { return _parentViewModel; }
		}
	}
}
