using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
	/// <summary>
	/// This class defines the view-model to use of a legacy model view (.Net 2.0).
	/// </summary>
	public abstract class LegacyViewModelBase : IObservableObject, INotifyPropertyChanged, IDisposable
	{
		#region Events
		// MUST add by hand
		/// <exclude/>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion //Events

		#region Fields

		private int _iIndex;
		private string _sDisplayName;
		private Visibility _iComponentIsVisible;
		private bool _bCanCloseProject;
		private bool _bThrowOnInvalidPropertyName;

		#endregion //Fields

		#region Bindable Properties

		public int Index
		{
			get { return _iIndex; }
			set { _iIndex = value; }
		}
		#endregion //Bindable Properties

		#region Constructors

		/// <remarks>The owner should call LoadDataModel later</remarks>
		protected LegacyViewModelBase()
		{
			// Projects can be closed by default unless a subclass clears this flag.
			this.CanCloseProject = true;
		}

		#endregion //Constructors

		#region Virtual Properties
		public virtual void InitializeUI()
		{
		}

		#endregion Virtual Properties

		#region Protected/Property

		/// <summary>
		/// Subclasses assign this field; the base class never sets or reads it.
		/// </summary>
		protected ICustomEventManagerProperties _EventManager = null;

		#region Public Bindable Properties
		public virtual string DisplayName
		{
			get { return _sDisplayName; }
			protected set { _sDisplayName = value; }
		}

		/// <summary>
		/// Plain property with no change notification, so bindings do not see later changes.
		/// </summary>
		public Visibility ComponentIsVisible
		{
			get { return _iComponentIsVisible; }
			set { _iComponentIsVisible = value; }
		}

		/// <summary>
		/// Returns true if this object can be closed.
		/// </summary>
		public bool CanCloseProject
		{
			get { return _bCanCloseProject; }
			set { _bCanCloseProject = value; }
		}

		/// <summary>
		/// Override to copy values from the old model; the base does nothing.
		/// </summary>
		public virtual void LoadDataModel(LegacyOldModelBase oldModel)
		{
		}

		public virtual void SaveDataModel(ref LegacyOldModelBase oldModel)
		{
		}

		public void SubscribeChildViewModelPropertyChange(LegacyViewModelBase childViewModel)
		{
			// Subscribing the same child twice makes the handler run twice per change. Each
			// subscription must be removed with UnSubscribe, or the child keeps this instance
			// reachable.
			childViewModel.PropertyChanged += ChildPropertyChangedEventHandler;
		}

		public void UnSubscribeChildViewModelPropertyChange(LegacyViewModelBase childViewModel)
		{
			childViewModel.PropertyChanged -= ChildPropertyChangedEventHandler;
		}

		public virtual void ChildPropertyChangedEventHandler(object sender, System.EventArgs e)
		{
		}

		#endregion //Public Bindable Properties
		#endregion //Protected/Property

		#region Debugging Aides

		/// <summary>
		/// Warns the developer if this object does not have
		/// a public property with the specified name. This 
		/// method does not exist in a Release build.
		/// </summary>
		[Conditional("DEBUG")]
		[DebuggerStepThrough]
		public void VerifyPropertyName(string propertyName)
		{
			// Verify that the property name matches a real,  
			// public, instance property on this object.
			if (!string.IsNullOrEmpty(propertyName))
			{
				if (TypeDescriptor.GetProperties(this)[propertyName] == null)
				{
					string msg = "Invalid property name: " + propertyName;

					// The backing field is never assigned, so this is false unless a subclass
					// overrides the getter.
					if (ThrowOnInvalidPropertyName)
						throw new Exception(msg);
					Debug.Fail(msg);
				}
			}
		}

		/// <summary>
		/// Returns whether an exception is thrown, or if a Debug.Fail() is used
		/// when an invalid property name is passed to the VerifyPropertyName method.
		/// The default value is false, but subclasses used by unit tests might 
		/// override this property's getter to return true.
		/// </summary>
		protected virtual bool ThrowOnInvalidPropertyName
		{
			get { return _bThrowOnInvalidPropertyName; }
			private set { _bThrowOnInvalidPropertyName = value; }
		}

		#endregion // Debugging Aides

		public virtual void OnPropertyChanged(string propertyName)
		{
			// Null or empty names skip the check and are passed on to listeners, which bindings
			// treat as a change to every property.
			if (!string.IsNullOrEmpty(propertyName))
			{
				VerifyPropertyName(propertyName);
			}

			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public virtual void AllPropertiesChanged()
		{
			// A null name signals that all properties changed.
			OnPropertyChanged(null);
		}

		#region "IDisposable"

		public void Dispose()
		{
			OnDispose();
		}

		protected virtual void OnDispose()
		{
		}

		#endregion //IDisposable

		#region Destructor

		/// <summary>
		/// The finalizer only writes a debug trace, which helps spot view-models that are never
		/// collected.
		/// </summary>
		~LegacyViewModelBase()
		{
			string msg = string.Format("{0} ({1}) ({2}) Finalized", this.GetType().Name, this.DisplayName, this.GetHashCode());
			Debug.WriteLine(msg);
		}

		#endregion // Destructor
	}
}
