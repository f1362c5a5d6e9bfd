using System;
using System.ComponentModel;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
	/// <summary>
	/// Simple object the wraps a RelayCommand
	/// </summary>
	public class RelayCommandBase : GenericRelayCommand<Object>
	{
		public RelayCommandBase(Action<Object> execute)
			: this(execute, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelayCommandBase"/> class. 
		/// </summary>
		/// <param name="execute">Execute method that should be called when this command is executed.</param>
		/// <param name="canExecute">Method reference that should be used during a request for the possibility to execute this command.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="execute"/> is <see langword="null"/>.</exception>
		public RelayCommandBase(Action<Object> execute, Predicate<Object> canExecute)
			: base(execute, canExecute)
		{
		}
	}

	/// <summary>
	/// Creates a ViewModel
	/// </summary>
	public abstract class ViewModelBase : PropertyChangedBase, IViewModelBase
	{
		#region Events

		/// <summary>
		/// MUST add by hand
		/// </summary>
		/// <exclude/>
		public override event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		#endregion //Events


		#region Constructors

		/// <remarks>The owner should call LoadDataModel later</remarks>
		protected ViewModelBase()
		{
		}

		/// <remarks>The owner should call LoadDataModel later</remarks>
		protected ViewModelBase(ModelView dataModel)
		{
			DataModel = dataModel;
		}

		#endregion //Constructors

		private ModelView _model;

		public virtual ModelView DataModel
		{
			get { return _model; }
			protected set { _model = value; }
		}
		#region Debugging Aides

		/// <summary>
		/// Warns the developer if this object does not have
		/// a public property with the specified name. This 
		/// method does not exist in a Release build.
		/// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
		public void VerifyPropertyName(string propertyName, object currentObject = null)
        {
            if ( String.IsNullOrEmpty(propertyName) )
                return;

            // Defaults to this instance; passing another object checks property names on that
            // object instead.
            if ( currentObject == null )
                currentObject = this;

            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if ( System.ComponentModel.TypeDescriptor.GetProperties(currentObject)[propertyName] == null )
            {
                string msg = "Invalid property name: " + propertyName;

                // Unlike the legacy base class, this never throws; it only fails the assertion in
                // debug builds.
                Debug.Fail(msg);
            }
        }

		#endregion // Debugging Aides

		#region Protected Methods

        public void OnPropertyChanged(string propertyName)
        {
            if ( !String.IsNullOrEmpty(propertyName) )
            {
                VerifyPropertyName(propertyName);
            }

            PropertyChangedEventHandler handler = PropertyChanged;
            if ( handler != null )
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

		public virtual void SetModel(ModelView model)
		{
			DataModel = model;
		}

		public virtual void Update()
		{
            // A null name asks bindings to refresh every property of this view-model.
            OnPropertyChanged(null);
        }

		#endregion //Protected Methods

		#region "IDisposable"

		/// <summary>
		/// Empty body: OnDispose is never called from here, so overrides of it do not run on
		/// Dispose.
		/// </summary>
		public void Dispose()
		{
		}

		protected virtual void OnDispose()
		{
		}

		#endregion //IDisposable

		#region Destructor

		/// <summary>
		/// Finalizer writes a debug trace only.
		/// </summary>
		~ViewModelBase()
		{
			string msg = string.Format("{0} ({1}) Finalized", this.GetType().Name, this.GetHashCode());
			Debug.WriteLine(msg);
		}

		#endregion // Destructor
	}
}
