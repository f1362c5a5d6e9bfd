/*
 * Presents one item package of a profile for binding. Each display property reads a named property
 * from the wrapped item through GetPropertyValue, and Quantity writes back to the package.
 * DeleteCommand hands this view model to the delete delegate so its owner can remove it. The
 * getters cache nothing, so after the package's item or quantity changes the owner must call
 * Update to refresh bindings.
 */
using System;
using System.Windows.Input;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    public class ItemPackageViewModel : ItemPackageListViewModel<IItemPackage>, IDisposable
    {
        private ICommand _deleteCommand;
        /// <summary>
        /// Starts true, so Reference shows the item's own reference until a view sets this to
        /// false.
        /// </summary>
        private bool _showDescription = true;

        public ItemPackageViewModel(IItemPackage model, ItemPackageDelegate selectionChangedDelegate,
            ItemPackageDelegate deleteDelegate)
            : base(
                model, null, deleteDelegate)
        {
            _deleteCommand = new RelayCommandWithNoParam(DeleteItem);
        }

        #region Public Properties

        public bool ShowDetails
        {
            // True only when the wrapped item is a product; packages and other property lists give
            // false.
            get { return Data.Item is IProduct; }
        }

        public bool ShowDescription
        {
            get { return _showDescription; }
            set
            {
                _showDescription = value;
                OnPropertyChanged("ShowDescription");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Passes this view model, not the package, to the delegate, and does nothing when no
        /// delegate was set.
        /// </summary>
        private void DeleteItem()
        {
            if (ItemDeletedDelegate != null)
            {
                ItemDeletedDelegate(this);
            }
        }

        #endregion

        #region Delegate commands

        public ICommand DeleteCommand
        {
            get { return _deleteCommand; }
        }

        #endregion

        #region Model Refresh

        /// <summary>
        /// Re-raises notifications for the item-derived properties after the base refresh, since
        /// their getters read straight from Data.
        /// </summary>
        public override void Update()
        {
            base.Update();

            OnPropertyChanged("Item");
            OnPropertyChanged("Quantity");
            OnPropertyChanged("Image");
            OnPropertyChanged("Reference");
            OnPropertyChanged("ShortDescription");
            OnPropertyChanged("LongDescription");
        }

        #endregion

        #region Public Properties

        #region Properties for Profile DataGrid

        public IDynamicPropertyList Item
        {
            get { return Data.Item; }
        }

        public int Quantity
        {
            get { return Data.Quantity; }
            set
            {
                // Values below 1 are dropped without error or notification, so this setter never
                // gives a package a zero or negative quantity; setting 0 on a quantity of 3 leaves
                // it at 3.
                if (value < 1)
                {
                    return;
                }

                Data.Quantity = value;
            }
        }

        public string Image
        {
            get { return Data.Item.GetPropertyValue("Image"); }
        }

        public string Reference
        {
            get
            {
                // With ShowDescription off this returns ShortDescription, which for a non-product
                // item is its LongDescription.
                if (ShowDescription)
                {
                    // recovery of base product/package reference
                    return Data.Item.GetPropertyValue("Reference");
                }

                // recovery of short description instead of of base product/package reference
                return ShortDescription;
            }
        }

        public string ShortDescription
        {
            get
            {
                // Products use their ShortDescription property; any other item falls back to
                // LongDescription.
                return (Data.Item is IProduct)
                    ? Data.Item.GetPropertyValue("ShortDescription")
                    : Data.Item.GetPropertyValue("LongDescription");
            }
        }

        public string LongDescription
        {
            get { return Data.Item.GetPropertyValue("LongDescription"); }
        }

        #endregion

        public string Price
        {
            get { return Data.Item.GetPropertyValue("Price"); }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Explicit implementation, so it runs only through an IDisposable reference; the command
        /// is released after the base cleanup.
        /// </summary>
        void IDisposable.Dispose()
        {
            base.Dispose();

            _deleteCommand = null;
        }

        #endregion
    }
}
