using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// ViewModel for PackageFieldBase
    /// </summary>
    /// <typeparam name="TField">Field type which holds the package</typeparam>
    /// <typeparam name="TPackage">Package Type</typeparam>
    public class PackageFieldViewModelBase<TField, TPackage> : FieldViewModel<TField, TPackage>
        where TField : class, IFieldValue<TPackage>, IFieldConfigurationModel
        where TPackage : class, IProductPackage
    {
        /// <summary>
        /// ViewModel for PackageField
        /// </summary>
        /// <param name="field">PackageField of the viewmodel</param>
        /// <param name="fieldUpdatedDelegate">funcation pointer which gets called once field values has been changed</param>
        public PackageFieldViewModelBase(TField field, FieldUpdatedDelegate fieldUpdatedDelegate) : base(field, fieldUpdatedDelegate)
        {}

        /// <summary>
        /// Updates the object to use the latest Data object
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (Data == null)
            {
                return;
            }

            // Product and Quantity are derived from Value, so they are re-announced whenever the
            // field refreshes.
            OnPropertyChanged("Product");
            OnPropertyChanged("Quantity");
        }

        public IProduct Product
        {
            // Throws if the field has no package value. There is no null check here, unlike
            // Update.
            get { return Value.Object; }
            set
            {
                Value.Object = value;
                Data.NotifyValueChanged();
            }
        }

        public int Quantity
        {
            get
            {
                return Data.Value.Quantity;
            }
            set
            {
                // Quantity is changed on the package in place, so the field's value reference
                // stays the same. NotifyValueChanged is called explicitly so the model announces
                // the change and, through ChangedDelegate, this view model and the owner refresh.
                Data.Value.Quantity = value;
                Data.NotifyValueChanged();
            }
        }
    }
}
