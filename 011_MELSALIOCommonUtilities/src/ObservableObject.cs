namespace MELSALIO.Common.Utilities
{
    #region

    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Diagnostics;
    using System.Reflection;
    using MELSALIO.Common.Interface.Helper;

    #endregion

    /// <summary>
    ///   This class allows any data object to raise property changed events and 
    ///   can be used as a super class to any other class that needs to raise property 
    ///   changed events.
    /// </summary>
    /// <description>
    ///   This class can be derived from
    /// </description>
    public abstract class ObservableObject: INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        ///   Occurs when a property value changes.
        /// </summary>
        // part of the INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties
        /// <summary>
        /// Index is plain data for callers; this class never reads it.
        /// </summary>
        public int Index { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">Information about the property that was changed.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///   Raises the PropertyChanged event for a given property.
        ///   This function replaces the previous one allowing strong type checking
        /// </summary>
        /// <typeparam name="T">
        ///   The object reciving change notifications
        /// </typeparam>        
        /// <param name="propertyExpresssion">
        ///   The property name lambda expression expected in the form 'x = > x.PropertyName'
        ///   where x is the instance of the type and PropertyName is a property of that type
        /// </param>
        /// <seealso cref="RaisePropertyChanged(string)"/>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpresssion)
        {
            string propertyName = PropertySupport.ExtractPropertyName(propertyExpresssion);
            this.RaisePropertyChanged(propertyName);
        }

        /// <summary>
        ///   Raises the PropertyChanged event for a given property.
        ///   This function must receive the exact spelling of the property being changed.
        /// </summary>
        /// <param name="propertyName">
        ///   The name of the property raising change notification.
        /// </param>
        /// <example>
        ///   this.RaisePropertyChanged("Count")
        /// </example>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // A null name raises one notification per public property, found by reflection,
            // instead of a single empty-name event.
            if (propertyName != null)
            {
                this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
            else
            {
                // GetProperties includes inherited public properties, so a subclass with many
                // properties raises that many events.
                foreach (PropertyInfo info in this.GetType().GetProperties())
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs(info.Name));
                }
            }
        }

        /// <summary>
        ///   Looks up the given property name on this object.
        /// </summary>
        /// <param name="propertyName">
        ///   The name of the property to look up.
        /// </param>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Look up the property name among the public
            // instance properties of this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
            }
        }

        /// <summary>
        /// Update the UI according to
        /// internal data
        /// </summary>
        public virtual void InitializeUI()
        {
        }
        
        #endregion
    }
}
