using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Collections.ObjectModel;
using System.Linq;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
   /// <summary>
    /// View model for PackageSegmentField
    /// </summary>
    /// <typeparam name="TField">Field Model there which package and its segemnt defined</typeparam>
    /// <typeparam name="TPackage">Package Type</typeparam>
    public class PackageSegmentFieldViewModelBase<TField, TPackage> : FieldViewModel<TField, IPackageListField<TPackage>>
        where TField : class, ISegmentField<TPackage>
        where TPackage : class, IProductPackage
    {
        private readonly PackageListFieldViewModelBase<IFilteredFieldWithMultipleValues<IPackageField<TPackage>>, TPackage> _packageListViewModel;
        private ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>> _itemViewModels;

        /// <summary>
        /// View model for PackageSegmentField
        /// </summary>
        public ObservableCollection<PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>> ItemViewModels
        {
            get { return _itemViewModels; }
        }

        /// <summary>
        /// View model for PackageSegmentField
        /// </summary>
        /// <param name="model">PackageSegmentField model</param>
        /// <param name="fieldUpdatedDelegate">pointer to a function which will be called once the value in the field get updated</param>
        public PackageSegmentFieldViewModelBase(TField model, FieldUpdatedDelegate fieldUpdatedDelegate) : base(model, fieldUpdatedDelegate)
        {
            // The inner list view model takes the segment's PackageListField and shares the same
            // owner delegate.
            _packageListViewModel = new PackageListFieldViewModelBase<IFilteredFieldWithMultipleValues<IPackageField<TPackage>>, TPackage>(model.PackageListField, fieldUpdatedDelegate);
            // ItemViewModels is the inner list's collection itself, not a copy.
            _itemViewModels = _packageListViewModel.ItemViewModels;
            // The items are rebuilt once through this class's factory, so a derived class gets
            // its own item view models; items that a later SetData adds come from the inner list.
            for (int i = 0; i < _itemViewModels.Count; i++)
            {
                PackageFieldViewModelBase<IPackageField<TPackage>, TPackage> itemViewModel = _itemViewModels[i];
                _itemViewModels[i] = CreateNewPackageFieldViewModel(itemViewModel.Data);
                itemViewModel.Dispose();
            }
            Update();
        }
        
        /// <summary>
        /// create new packagefield view model
        /// derived class need to overwrite this method if neeed to create new packagefield view model from the derived class of package field view model
        /// </summary>
        /// <param name="model" >Package Field of the view model</param>
        /// <returns>new instance of PackageFieldViewModel</returns>
        protected virtual PackageFieldViewModelBase<IPackageField<TPackage>, TPackage> CreateNewPackageFieldViewModel(IPackageField<TPackage> model)
        {
            return new PackageFieldViewModelBase<IPackageField<TPackage>, TPackage>(model, FieldUpdatedDelegate);
        }

        /// <summary>
        /// Set the data to be managed by this view model
        /// </summary>
        /// <param name="dataModel">Observable field to manage</param>
        public override void SetData(IFieldConfigurationModel dataModel)
        {
            // The inner list, with its items, is rebound before the base SetData, and the
            // collection reference is taken again from it so that both keep pointing at the same
            // object.
            _packageListViewModel.SetData(((TField)dataModel).PackageListField);
            _itemViewModels = _packageListViewModel.ItemViewModels;

            OnPropertyChanged("ItemViewModels");

            // The base call subscribes to the new model and refreshes this view model's own
            // bindings last.
            base.SetData(dataModel);
        }

        /// <summary>
        /// Updates the object to use the latest Data object
        /// </summary>
        public override void Update()
        {

            base.Update();

            // The inner list is refreshed even when Data is null; only the ItemViewModels
            // notification is skipped in that case.
            _packageListViewModel.Update();

            if (Data == null)
            {
                return;
            }

            OnPropertyChanged("ItemViewModels");
        }
    }
}
