/*
 * Wraps one catalog item for display in a selection list. Each display string is read from the
 * item by property name on every access, except the main property value, which is read once at
 * construction. Selecting the item through the lazily created command raises SelectionHasChanged.
 * SetModel swaps the wrapped item and signals that its properties changed.
 */
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    public class ItemViewModel<TItem> : ViewModelBase where TItem : IDynamicPropertyList
    {
        #region Member

        private TItem _model;
        private IProperty _mainProperty;
        /// <summary>
        /// Set once in the constructor; SetModel does not update it, so MainPropertyValue keeps the
        /// first model's value.
        /// </summary>
        private string _mainValue;
        private CommandHelper<object> _selectItemCommand;

        #endregion

        #region Event

        public event SelectionEventHandler SelectionHasChanged;

        #endregion

        #region Constructor

        public ItemViewModel(TItem model, IProperty mainProperty)
        {
            _model = model;
            _mainProperty = mainProperty;
            // mainProperty must be non-null, since its Name is dereferenced here.
            _mainValue = model.GetPropertyValue(mainProperty.Name);
        }

        ~ItemViewModel()
        {
        }

        #endregion 

        #region Properties

        public string MainPropertyValue { get { return _mainValue; } }
        public string Image { get { return _model.GetPropertyValue("Image"); } }
        public string Reference
        {
            get
            {
                // Product models read Reference and ShortDescription from their own keys; any
                // other model shifts each one key along, so Reference shows ShortDescription and
                // ShortDescription shows LongDescription.
                if (_model is PSxBuilder.ProductCatalog.Product.Product)
                    return _model.GetPropertyValue("Reference");
                return _model.GetPropertyValue("ShortDescription");
            }
        }
        public string ShortDescription 
        {
            get {
                if (_model is PSxBuilder.ProductCatalog.Product.Product)
                    return _model.GetPropertyValue("ShortDescription");
                return _model.GetPropertyValue("LongDescription");
            }
        }
        public string LongDescription { get { return _model.GetPropertyValue("LongDescription"); } }
        public string Price { get { return _model.GetPropertyValue("Price"); } }

        public CommandHelper<object> SelectItemCommand
        {
            get
            {
                // Created on first access and reused afterwards, so every binding gets the same
                // command instance.
                return _selectItemCommand ?? (_selectItemCommand = new CommandHelper<object>(SelectItem));
            }
        }

        #endregion 

        #region Methodes

        public void SelectItem(object param)
        {
            OnSelectionChanged();
        }

        public bool SetModel(TItem model)
        {
            _model = model;
            // A null property name is the usual INotifyPropertyChanged signal that all properties
            // may have changed.
            OnPropertyChanged(null);

            return true;
        }

        public TItem GetModel()
        {
            return _model;
        }

        #endregion

        #region EventMethod

        protected virtual void OnSelectionChanged()
        {
            // Skips raising when there are no subscribers; handlers receive this item as sender
            // and null event data.
            if (SelectionHasChanged != null)
                SelectionHasChanged(this, null);
        }

        #endregion
    }
}
