/*
 * Base for view models that raise INotifyPropertyChanged notifications by property name, by a
 * lambda that names the property, or for all public properties at once. The lambda overload turns
 * the expression into a name through PropertySupport and then takes the string path. In DEBUG
 * builds that path checks the name against the object's properties before OnPropertyChanged
 * invokes the subscribers.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

    public abstract class ObservableObject : INotifyPropertyChanged
    {
        private int _index;

        protected ObservableObject()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Index is a plain stored value, and setting it raises no PropertyChanged notification.
        /// </summary>
        public int Index
        {
            get
            {
                return this._index;
            }

            set
            {
                this._index = value;
            }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local first means a handler that unsubscribes between the
            // null check and the call cannot leave a null delegate to invoke.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpresssion)
        {
            var propertyName = PropertySupport.ExtractPropertyName<T>(propertyExpresssion);
            this.RaisePropertyChanged(propertyName);
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // A null name stands for every property: one notification is sent per public property
            // returned by GetType().GetProperties(), with no name check.
            if(propertyName != null)
                { 
                this.VerifyPropertyName(propertyName);
                this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
                }
            else
                {
                foreach(var property in GetType().GetProperties())
                    {
                    this.OnPropertyChanged(new PropertyChangedEventArgs(property.Name));
                    }
                }
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are removed from builds without
        /// the DEBUG symbol, so an unknown name triggers Debug.Fail only in debug builds.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        //#5 Debugging & Profiling
        //https://stackoverflow.com/questions/3632152/is-the-conditional-attribute-really-not-compatible-with-the-override-keyword/3632195#3632195
        public void VerifyPropertyName(String propertyName)
        {
            var property = TypeDescriptor.GetProperties(this)[propertyName];
            if (property == null)
            {
                Debug.Fail("Invalid property name: " + propertyName);
            }
        }

        public virtual void InitializeUI()
        {
        }
    }
}
