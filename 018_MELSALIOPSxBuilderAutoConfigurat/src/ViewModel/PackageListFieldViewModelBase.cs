using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Collections.ObjectModel;
using System.Linq;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// ViewModel for PackageListFieldBase
    /// </summary>
    /// <typeparam name="TField">Field type which holds list of packages</typeparam>
    /// <typeparam name="TPackage">Package type</typeparam>
    public class PackageListFieldViewModelBase<TField, TPackage> : FilteredFieldWithMultipleValuesViewModel<TField, IPackageField<TPackage>>
        where TField : class, IFilteredFieldWithMultipleValues<IPackageField<TPackage>>, IFieldConfigurationModel
        where TPackage : class, IProductPackage
    {
        /// <summary>
        /// Item view models are held in observable collections so that a bound list control can see
        /// items being added or removed.
        /// </summary>
        private readonly ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>> _itemViewModelsPool;
        private readonly ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>> _itemViewModels;

        /// <summary>
        /// ViewModel for PackageListField
        /// </summary>
        /// <param name="field">PackageListField of the viewmodel</param>
        /// <param name="fieldUpdatedDelegate">funcation pointer which gets called once field values has been changed</param>
        public PackageListFieldViewModelBase(TField field, FieldUpdatedDelegate fieldUpdatedDelegate) : base(field, fieldUpdatedDelegate)
        {
            _itemViewModelsPool = new ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>>();
            _itemViewModels = new ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>>();

            _itemViewModelsPool = new ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>>();

            // Item view models are built here from the current Value, and again only by SetData.
            // Other changes to Value do not add or remove items in this class.
            foreach (var package in Value)
            {
                var value = package.Value;
                // Packages with no product object are skipped, so ItemViewModels can hold fewer
                // entries than Value. For example, three packages with one empty product give two
                // items.
                if (value.Object != null)
                {
                    var packageViewModel = CreateNewPackageFieldViewModel(package);
                    _itemViewModels.Add(packageViewModel);
                }
            }
        }

        /// <summary>
        /// Rebinds to the given field, and the item view models by position to its packages that
        /// hold a product (the constructor's rule), so the items never stay on the previous
        /// field's packages. Missing items are created and surplus ones removed.
        /// </summary>
        public override void SetData(IFieldConfigurationModel dataModel)
        {
            base.SetData(dataModel);

            var packages = Value.Where(package => package.Value.Object != null).ToList();
            for (int index = 0; index < packages.Count; index++)
            {
                if (index < _itemViewModels.Count)
                    _itemViewModels[index].SetData(packages[index]);
                else
                    _itemViewModels.Add(CreateNewPackageFieldViewModel(packages[index]));
            }
            while (_itemViewModels.Count > packages.Count)
            {
                _itemViewModels.RemoveAt(packages.Count);
            }
        }

        /// <summary>
        /// ViewModel for PackageListField
        /// </summary>
        public ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>> ItemViewModels
        {
            get { return _itemViewModels; }
        }

        /// <summary>
        /// create new packagefield view model
        /// derived class need to overwrite this method if neeed to create new packagefield view model from the derived class of package field view model
        /// </summary>
        /// <param name="model" >Package Field of the view model</param>
        /// <returns>new instance of PackageFieldViewModel</returns>
        protected virtual PackageFieldViewModelBase<IPackageField<TPackage>, TPackage> CreateNewPackageFieldViewModel(IPackageField<TPackage> model)
        {
            // The base version passes this field's update delegate to each item, so a change in
            // any item also notifies the owner.
            return new PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>(model, FieldUpdatedDelegate);
        }
    }
}
