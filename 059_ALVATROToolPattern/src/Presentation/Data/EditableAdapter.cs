namespace ALVATRO.ToolPattern.Presentation.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Presentation.Data.Editable;

    /// <summary>
    /// Represents an editable adapter over the provided data object.
    /// </summary>
    /// <typeparam name="TData">Type of data.</typeparam>
    public class EditableAdapter<TData> : EditableObject where TData : class
    {
        // readonly
        // ----------------------------------------------------------------------
        private readonly IDictionary<Property, object> valueTypeProperties = new Dictionary<Property, object>();
        /// <summary>
        /// Complex properties are held by nested adapters while simple ones keep their edited
        /// values in valueTypeProperties; both are keyed by Property, equal when the PropertyInfo
        /// is the same.
        /// </summary>
        private readonly IDictionary<Property, IEditable> innerAdapters = new Dictionary<Property, IEditable>();

        // members
        // ----------------------------------------------------------------------
        private TData data;

        #region Properties
        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets or sets the adapted data.
        /// </summary>
        public TData Data
        {
            get { return this.data; }
            set
            {
                ((IEditable)this).Data = value;
                // The assignment goes through the IEditable interface so the base class handles
                // the swap and calls OnDataChanged.
                this.OnPropertyChanged("HasChanges");
                this.OnPropertyChanged("Data");
            }
        }

        #endregion

        #region Constructors
        // ----------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableAdapter{TData}"/> class.
        /// </summary>
        /// <param name="data">Data to adapt.</param>
        public EditableAdapter(TData data)
            : base(data)
        {
            this.data = data;
            this.InitilializeProperties(typeof(TData));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableAdapter{TData}"/> class.
        /// </summary>
        /// <param name="context">Editing context.</param>
        public EditableAdapter(IEditableObjectContext context)
            : base(context)
        {
            this.InitilializeProperties(typeof(TData));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableAdapter{TData}"/> class.
        /// </summary>
        /// <param name="context">Editing context.</param>
        /// <param name="data">Data to adapt.</param>
        public EditableAdapter(IEditableObjectContext context, TData data)
            : base(context, data)
        {
            this.data = data;
            this.InitilializeProperties(typeof(TData));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableAdapter{TData}"/> class.
        /// </summary>
        public EditableAdapter()
        {
            this.InitilializeProperties(typeof(TData));
        }

        #endregion

        #region Overrides
        // ----------------------------------------------------------------------

        /// <summary>
        /// Cancels pending edits and takes the new data.
        /// </summary>
        /// <param name="data">New data.</param>
        protected override void OnDataChanged(object data)
        {
            // Pending edits are cancelled before the new data is stored, so old edited values
            // never apply to the new object.
            this.CancelEdit();
            this.data = data as TData;
        }

        /// <summary>
        /// Gets the edited value of the specified property.
        /// </summary>
        /// <param name="property">Property to read.</param>
        /// <returns>The edited value or an adapter for complex values.</returns>
        protected override object GetPropertyValue(Property property)
        {
            // Returns null when the property cannot be read, or when it is complex and the nested
            // adapter holds no data.
            object result = null;
            if (property.CanGetValue)
            {
                if (property.IsComplex)
                {
                    // An upgradeable read lock lets the lookup and the lazy creation of a nested
                    // adapter happen without a second thread adding the same key.
                    this.SyncLock.EnterUpgradeableReadLock();
                    try
                    {
                        IEditable adapter = this.FindAdapter(property);
                        if (adapter == null)
                        {
                            adapter = this.CreateAdapter(property);
                            this.SyncLock.EnterWriteLock();
                            try
                            {
                                this.innerAdapters.Add(property, adapter);
                            }
                            finally
                            {
                                this.SyncLock.ExitWriteLock();
                            }
                        }
                        // A nested adapter over null data is kept for later but hidden from
                        // callers as null.
                        if (adapter.Data != null)
                        {
                            result = adapter;
                        }
                    }
                    finally
                    {
                        this.SyncLock.ExitUpgradeableReadLock();
                    }
                }
                else
                {
                    this.SyncLock.EnterWriteLock();
                    try
                    {
                        result = this.GetValue(property);
                    }
                    finally
                    {
                        this.SyncLock.ExitWriteLock();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resets the edited value of the specified property to the source value.
        /// </summary>
        /// <param name="property">Property to reset.</param>
        protected override void ResetPropertyValue(Property property)
        {
            // The write lock covers both the edited value and the change-tracker entry so readers
            // never see one without the other.
            this.SyncLock.EnterWriteLock();
            try
            {
                object oldValue = this.GetAdapterValue(property);
                if (property.IsComplex)
                {
                    this.SetAdapter(property, property.GetValue(this));
                }
                else
                {
                    // Reset reads the source value through the property, which the data getter
                    // directs to Data.
                    this.valueTypeProperties[property] = property.GetValue(this);
                }
                if (this.ChangeTracker != null && !property.IsComplex)
                {
                    var task = new PropertyEditTask(this, property, oldValue, property.GetValue(this));
                    this.ChangeTracker.AddTask(task);
                }
            }
            finally
            {
                this.SyncLock.ExitWriteLock();
            }
            this.OnPropertyChanged(property.Name);
            this.OnPropertyChanged("HasChanges");
        }

        /// <summary>
        /// Sets the edited value of the specified property.
        /// </summary>
        /// <param name="property">Property to change.</param>
        /// <param name="value">New value.</param>
        protected override void SetPropertyValue(Property property, object value)
        {
            this.SyncLock.EnterWriteLock();
            try
            {
                object oldValue = null;
                if (property.CanGetValue)
                {
                    oldValue = this.GetAdapterValue(property);
                }
                if (property.IsComplex)
                {
                    this.SetAdapter(property, value);
                }
                else
                {
                    // Only the edited copy changes here; the source data is untouched until
                    // committed elsewhere.
                    this.valueTypeProperties[property] = value;
                }
                // The change tracker is optional; without it edits are kept but not recorded as
                // tasks.
                if (this.ChangeTracker != null && !property.IsComplex)
                {
                    var task = new PropertyEditTask(this, property, oldValue, value);
                    this.ChangeTracker.AddTask(task);
                }
            }
            finally
            {
                this.SyncLock.ExitWriteLock();
            }
            // Property change events are raised after the lock is released so handlers can read
            // values without deadlocking.
            this.OnPropertyChanged(property.Name);
            this.OnPropertyChanged("HasChanges");
        }

        #endregion

        #region Methods
        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets the current view of the data.
        /// </summary>
        /// <returns>The current data.</returns>
        public TData GetCurrentView()
        {
            return this.GetCurrentData() as TData;
        }

        #endregion

        #region Supporting methods
        // ----------------------------------------------------------------------

        private object GetValue(Property property)
        {
            object result;
            if (!this.valueTypeProperties.TryGetValue(property, out result))
            {
                // Values are loaded from the source on first read and cached only for simple
                // properties; complex values are cached as adapters instead.
                result = property.GetValue(this);
                if (!property.IsComplex)
                {
                    this.valueTypeProperties.Add(property, result);
                }
            }
            return result;
        }

        private IEditable FindAdapter(Property property)
        {
            IEditable adapter;
            if (this.innerAdapters.TryGetValue(property, out adapter))
            {
                return adapter;
            }
            return null;
        }

        private IEditable CreateAdapter(Property property)
        {
            IEditable adapter = EditableFactory.Create(property, this.GetValue(property), this.Context);
            // The nested adapter's HasChanges is forwarded so the parent's HasChanges updates when
            // the child changes.
            adapter.PropertyChanged += this.OnAdapterPropertyChanged;
            return adapter;
        }

        private void OnAdapterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasChanges")
            {
                this.OnPropertyChanged(e.PropertyName);
            }
        }

        private void SetAdapter(Property property, object data)
        {
            IEditable adapter = this.FindAdapter(property);
            // Records its own task; the change tracker is optional.
            if (this.ChangeTracker != null)
            {
                var task = new PropertyEditTask(this, property, adapter != null ? adapter.Data : this.GetValue(property), data);
                this.ChangeTracker.AddTask(task);
            }
            if (adapter != null)
            {
                adapter.Data = data;
            }
            else
            {
                // Without a nested adapter yet, the value is kept; the next read creates the
                // adapter from it.
                this.valueTypeProperties[property] = data;
            }
        }

        private object GetAdapterValue(Property property)
        {
            object result = null;
            if (property.IsComplex)
            {
                result = this.FindAdapter(property);
            }
            else
            {
                result = this.GetValue(property);
            }
            return result;
        }

        #endregion
    }

    [Serializable]
    public abstract class ModelView : PropertyChangedBase
    {
        /// <summary>
        /// Initializes a new instance of the ModelView class
        /// </summary>
        protected ModelView()
            : base()
        {
        }
    }
}
