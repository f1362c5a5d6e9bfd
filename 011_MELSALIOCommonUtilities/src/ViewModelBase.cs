#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.Common.Interface.Helper;
using MELSALIO.Common.Interface.Product;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    ///   Base class for all ViewModel classes in the application. 
    ///   It provides support for property change notifications 
    ///   and holds the underlying data model.  This class is abstract.
    /// </summary>
    public abstract class ViewModelBase: PropertyChangedBase, IViewModelBase
    {
        #region Events

        /// <summary>
        /// Raised when a property on this object has changed.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        #endregion       

        #region Constructors

        protected ViewModelBase()
        {
        }

        /// <summary>
        /// Stores the model directly; a subclass can later swap it through SetModel.
        /// </summary>
        protected ViewModelBase(ModelView dataModel)
        {
            DataModel = dataModel;
        }

        #endregion

        #region Properties

        public virtual ModelView DataModel { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Outside DEBUG builds the call is removed. When the name is not found, nothing is thrown
        /// or logged.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName, object currentObject = null)
        {
            // Verify that the property name matches a real, public, instance property on this object.
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }

            // With no object given, the name is checked against this view model.
            if (currentObject == null)
            {
                currentObject = this;
            }
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(currentObject)[propertyName];

            if (descriptor != null)
            {               
                return;
            }
            string msg = "Invalid property name: " + propertyName;
        }

        public void OnPropertyChanged(string propertyName)
        {
            // Copies the handler so an unsubscribe racing with this call cannot null it.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }
            var e = new PropertyChangedEventArgs(propertyName);
            handler(this, e);
        }        

        public virtual void SetModel(ModelView model)
        {
            DataModel = model;
        }

        

        public virtual void Update()
        {
            // A null name tells WPF bindings that all properties changed.
            OnPropertyChanged(null);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Without a running WPF application, OnDispose never runs. Otherwise it runs
            // synchronously on the UI thread, and calling it from a thread that the UI thread
            // waits on would deadlock.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new System.Action(OnDispose));
            }
        }

        protected virtual void OnDispose()
        {
        }
        #endregion
    }
}
