using System.ComponentModel;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// Base view model for a single configuration field. It subscribes to the model's
    /// ChangedDelegate so that a change made in the model, not only one made through this view
    /// model, refreshes the bindings and reaches the owner.
    /// </summary>
    public class FieldViewModel<TField, TValue> : ViewModelBase<TField>, IFieldViewModel, IDataErrorInfo
        where TField: class, IFieldConfigurationModel, IFieldValue<TValue>
    {
        #region Propeties

        /// <summary>
        /// Pointer to a function which will be called once the value in the field is updated
        /// </summary>
        protected FieldUpdatedDelegate _fieldUpdatedDelegate;
        protected FieldUpdatedDelegate FieldUpdatedDelegate
        {
            get { return _fieldUpdatedDelegate; }
        }
        #endregion Propeties

        #region Methods

        #region Constructor

        /// <summary>
        /// The subscription here has to be undone through OnDispose or SetData, because the model's
        /// delegate holds a reference back to this view model.
        /// </summary>
        public FieldViewModel(TField model, FieldUpdatedDelegate updateDelegate)
            : base(model)
        {
            _fieldUpdatedDelegate = updateDelegate;
            model.ChangedDelegate += OnValueChangedInModel;
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// This will trigger when value in model has chnaged. The related object will be notified that Value field has updated
        /// </summary>
        /// <param name="field">Field which has chnaged value</param>
        private void OnValueChangedInModel(IFieldConfigurationModel field)
        {
            // Refresh the bindings first so that by the time the owner is notified, this view
            // model already shows the new value.
            Update();

            // The update delegate may be null; in that case only the local bindings are refreshed.
            if (_fieldUpdatedDelegate != null)
            {
                _fieldUpdatedDelegate();
            }
        }

        #endregion Event Handlers

        #region Public
        /// <summary>
        /// Triggered when the underlying models properties get changed
        /// </summary>
        public override void Update()
        {
            base.Update();

            // Update can run with no data attached, and in that case it raises no change
            // notifications for the field properties.
            if (Data == null)
            {
                return;
            }

            OnPropertyChanged("IsVisible");
            OnPropertyChanged("IsReadOnly");
            OnPropertyChanged("Value");
        }

        /// <summary>
        /// Called when an object of this class is disposed
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            if (Data != null)
            {
                Data.ChangedDelegate -= OnValueChangedInModel;
            }
        }

        /// <summary>
        /// Called when this class submits itself onto an object pool
        /// </summary>
        /// <remarks>
        /// Overridden to protect against future changes in base class.
        /// </remarks>
        protected virtual void OnSubmit()
        {
        }

        /// <summary>
        /// Called when this class receives an used object from an object pool
        /// </summary>
        /// <remarks>
        /// Overridden to protect against future changes in base class.
        /// </remarks>
        protected virtual void OnReceived()
        {
        }
        /// <summary>
        /// Set the data to be managed by this view model
        /// </summary>
        /// <param name="dataModel">Observable field to manage</param>
        public virtual void SetData(IFieldConfigurationModel dataModel)
        {
            // Detach from the previous model before attaching to the new one. Otherwise changes in
            // the old model would keep updating this view model.
            if (Data != null)
            {
                Data.ChangedDelegate -= OnValueChangedInModel;
            }

            // dataModel must not be null here, since it is dereferenced before the base call.
            dataModel.ChangedDelegate += OnValueChangedInModel;

            // The cast throws InvalidCastException if dataModel is not a TField.
            base.SetData((TField) dataModel);
        }

        /// <summary>
        /// Populate product information for fields who require it
        /// </summary>
        /// <param name="products">List of enabled products in the system</param>
        public void AllowProducts(IEnumerable<IProduct> products)
        {
            // Calling SetData with the same Data unsubscribes and then resubscribes the handler,
            // so it stays attached exactly once while the base refreshes.
            Data.AllowProducts(products);

            // Force an update. Sometimes necessary since the products may have been added after the field has already been set
            SetData(Data);
        }

        /// <summary>
        /// Resets the value of the field
        /// </summary>
        public void Reset()
        {
            Data.Reset();
        }

        #endregion Public

        #endregion Methods

        #region IFieldViewModel Interface Implemented

        /// <summary>
        /// Value in the field
        /// </summary>
        public virtual TValue Value
        {
            get { return Data.Value; }
            set 
            { 
                // The setter raises "Value" itself. If the model also fires ChangedDelegate, the
                // bindings are notified a second time through Update.
                Data.Value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Whether the field is shown, as the model's visibility query decided
        /// </summary>
        public bool IsVisible
        {
            get { return Data.IsVisible; }
        }

        /// <summary>
        /// Whether the field can be edited
        /// </summary>
        public bool IsReadOnly
        {
            get { return Data.IsReadOnly; }
        }

        /// <summary>
        /// The default value based on the defaults for the fieldset and sorters
        /// </summary>
        public TValue DefaultValue
        {
            get { return Data.DefaultValue; }
        }

        /// <summary>
        /// Name to use for displaying in labels
        /// </summary>
        public string Name
        {
            // These label properties fall back to an empty string when the field has no
            // association. The other members do not do this and assume Data is set.
            get { return (Data.Association == null) ? string.Empty : Data.Association.Field; }
        }

        /// <summary>
        /// Name to use for displaying field name in UI
        /// </summary>
        public string DisplayLabel
        {
            get { return (Data.Association == null) ? string.Empty : Data.Association.MetaModel.ShortDescription; }
        }

        public bool HaveDisplayLabel
        {
            get { return !string.IsNullOrWhiteSpace(DisplayLabel); }
        }

        /// <summary>
        /// Tooltip content for the field
        /// </summary>
        public string Tooltip
        {
            get { return (Data.Association == null) ? string.Empty : Data.Association.MetaModel.Tooltip;}
        }

        /// <summary>
        /// Field unit to display in the UI
        /// </summary>
        public string UnitDisplayString
        {
            get { return (Data.Association == null) ? string.Empty : Data.Association.MetaModel.ShortUnit;}
        }

        #endregion IFieldViewModel Interface Implemented

        #region IDataErrorInfo Interface Implemented

        /// <summary>
        /// Validation rule implementations
        /// </summary>
        /// <param name="propertyName">Property Clsss name containing the validation code</param>
        public virtual string this[string propertyName]
        {
            get
            {
                // Every property currently validates as empty, which WPF treats as no error.
                switch (propertyName)
                {
                    case "Value":
                        return string.Empty;

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Specific validation error found in the ViewModel
        /// </summary>
        public string Error
        {
            // Error reports only the result for Value.
            get { return this["Value"]; }
        }

        #endregion IDataErrorInfo Interface Implemented
    }
}
