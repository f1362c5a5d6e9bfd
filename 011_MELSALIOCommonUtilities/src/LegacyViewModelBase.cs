using System;
using System.ComponentModel;
using System.Diagnostics;
using MELSALIO.Common.Interface.Helper;
using System.Windows;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Older view-model base: change notification, parent and child change wiring, and a Dispose
    /// hook.
    /// </summary>
    public abstract class LegacyViewModelBase : IObservableObject, INotifyPropertyChanged, IDisposable
    {
        protected ICustomEventManagerProperties _EventManager;

        // Initializes new ViewModels; don't forget To call this in the derived constructor
        protected LegacyViewModelBase()
        {
            // Defaults to true, so the project can be closed unless a subclass says otherwise.
            CanCloseProject = true;
        }

        #region IObservableObject Members
        public int Index { get; set; }
        #endregion

        public virtual void InitializeUI() { }

        public virtual string DisplayName { get; protected set; }

        public Visibility ComponentIsVisible { get; set; }

        public bool CanCloseProject { get; set; }

        public virtual void LoadDataModel(LegacyOldModelBase oldModel) {}

        public virtual void SaveDataModel(ref LegacyOldModelBase oldModel) {}

        #region PropertyChangedEventHandler
        /// <summary>
        /// To be called in the Parent ViewModel
        /// </summary>
        /// <param name="childViewModel"></param>
        public void SubscribeChildViewModelPropertyChange(LegacyViewModelBase childViewModel)
        {
            // A parent that subscribes must call UnSubscribe with the same child, or the child
            // keeps the parent alive through this handler.
            childViewModel.PropertyChanged += new PropertyChangedEventHandler(ChildPropertyChangedEventHandler);
        }

        /// <summary>
        /// To be called in the Parent ViewModel
        /// </summary>
        /// <param name="childViewModel"></param>
        public void UnSubscribeChildViewModelPropertyChange(LegacyViewModelBase childViewModel)
        {
            childViewModel.PropertyChanged -= ChildPropertyChangedEventHandler;
        }

        /// <summary>
        /// To be overriden in the Parent ViewModel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void ChildPropertyChangedEventHandler(object sender, System.EventArgs e)
        {
            // Typically, the parent will update one of its own
            // properties IIF one of its Child ViewModels properties
            // was changed.
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        /// <param name="propertyName">
        /// The property that has a new value.
        /// </param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Checked in DEBUG builds only; in release builds the call is removed.
            VerifyPropertyName(propertyName);
            // Get a handle to the delegate, because it can be null
            PropertyChangedEventHandler handler = PropertyChanged;

            // Check if we have a delegate
            if (handler != null)
            {
                // Raise the event
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A null name tells WPF bindings that every property changed; VerifyPropertyName skips
        /// null.
        /// </summary>
        public virtual void AllPropertiesChanged()
        {
            OnPropertyChanged(null);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }

        #endregion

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
            if (!string.IsNullOrEmpty(propertyName) &&
                TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                // This only throws when ThrowOnInvalidPropertyName is true; otherwise the message
                // is unused.
                string msg = "Invalid property name: " + propertyName;

                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown when an invalid property name
        /// is passed to the VerifyPropertyName method.
        /// The default value is <c>false</c>, but subclasses used by unit tests
        /// might override this property's getter to return <c>true</c>.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }
    }
}
