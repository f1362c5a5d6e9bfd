using System;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
	/// <summary>
	/// This base class executes the AttachModel() and Update() methods.
	/// </summary>
	/// <typeparam name="ModelType_">Model to attach to the view-model</typeparam>
	public abstract class GenericViewModel<ModelType_> : ObservableObject, IGenericViewModel
		where ModelType_ : class
	{
		#region Fields

		private ModelType_ _model = default(ModelType_);

		/// <summary>
		/// This event is raised when the view-model wants to request navigation
		/// to another screen.
		/// </summary>
		public event EventHandler<NavigationRequestedEventArgs> NavigationRequested;
		#endregion //Fields


		#region Constructors


		/// <summary>
		/// Constructec a new view-model
		/// </summary>
		protected GenericViewModel()
		{
		}


		#endregion // Constructors

		/// <summary>
		/// Stores the model and then calls OnModelAttached, so overrides can read Model from the
		/// hook. Null is caught only by the debug assert; a release build stores it.
		/// </summary>
		public void AttachModel(ModelType_ model)
		{
			Debug.Assert(model != null);
			_model = model;

			this.OnModelAttached(model);
		}

		protected virtual void OnModelAttached(ModelType_ model)
		{
		}


		/// <summary>
		/// Hook that runs each time Update is called; the base does nothing.
		/// </summary>
		protected virtual void OnUpdate()
		{
		}

		public void Update()
		{
			this.OnUpdate();
		}

		public ModelType_ Model
		{
			get
			{
				return _model;
			}
		}

		/// <summary>
		/// Raises the "NavigationRequested" event.
		/// </summary>
		/// <param name="targetViewModelName">
		/// The name of the view-model to navigate to, 
		/// or "Parent" to navigate to the parent view-model.
		/// </param>
		protected virtual void RequestNavigationToParentViewModel(string targetViewModelName)
		{
			// Without subscribers the request is dropped silently and no navigation happens.
			if (NavigationRequested != null)
				NavigationRequested(this, new NavigationRequestedEventArgs(targetViewModelName));
		}

		/// <summary>
		/// Override to give a header; the base always returns the "&lt;No Name&gt;" placeholder.
		/// </summary>
		public virtual string HeaderDisplayLabel
		{
			get { return "<No Name>"; }
		}
	}
}
