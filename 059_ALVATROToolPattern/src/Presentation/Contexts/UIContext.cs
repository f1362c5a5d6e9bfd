using System.ComponentModel;
using System;
using System.Windows.Data;
using System.Windows.Threading;


namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    /// <summary>
    /// Represents a base class for a non-generic UI Context.
    /// </summary>
    public abstract class UIContextBase : DataSourceProvider, IUIContext
    {
        protected UIContextBase()
        {
            // Captured at construction. DataSourceProvider marshals query results and
            // notifications to this dispatcher.
            this.Dispatcher = UIDispatcher.Current;
        }

        /// <summary>
        /// Query runs synchronously on the calling thread. A result that equals the current Data by
        /// object.Equals publishes nothing, so DataChanged subscribers hear only real changes.
        /// </summary>
        protected override void BeginQuery()
        {
            base.BeginQuery();

            object data = this.Query();
            if (!object.Equals(data, this.Data))
            { 
                this.OnQueryFinished(data);
                this.OnPropertyChanged(new PropertyChangedEventArgs("Data"));
            }
        }

        /// <summary>
        /// Provides that data of the UIContextBase
        /// </summary>
        /// <returns>
        /// The data of the UIContextBase
        /// </returns>
        protected virtual object Query()
        {
            // The base implementation yields null.
            return null;
        }
        object IUIContext.Data 
        { 
            get
            { 
                return this.Data; 
            }
        }

        event EventHandler IUIContext.DataChanged
        {
            add { this.DataChanged += value; }
            remove { this.DataChanged -= value; }
        }

        void IUIContext.Refresh()
        {
            this.Refresh();
        }
    }

    /// <summary>
    /// Represents a base class for generic UI Context.
    /// </summary>
    /// <typeparam name="T">
    /// Data type of the UI Context.
    /// </typeparam>
    public abstract class UIContext<T> : UIContextBase, IUIContext<T>, IUIContext
    {
        protected UIContext()
        {
        }

        /// <summary>
        /// The base Data is cast to T. Before the first Refresh it is null, so a value-type T
        /// throws on read; the shown derived contexts refresh in their constructors to avoid this.
        /// </summary>
        public new T Data
        {
            get
            {
                return (T)base.Data;
            }
        }

        /// <summary>
        /// Re-implemented because UIContext&lt;T&gt; re-declares IUIContext. These members must
        /// forward to the base data and events.
        /// </summary>
        object IUIContext.Data
        {
            get
            {
                return base.Data;
            }
        }

        event EventHandler IUIContext.DataChanged
        {
            add { this.DataChanged += value; }
            remove { this.DataChanged -= value; }
        }

        void IUIContext.Refresh()
        {
            this.Refresh();
        }
    }
}
