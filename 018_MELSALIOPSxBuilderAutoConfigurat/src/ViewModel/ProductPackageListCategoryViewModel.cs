/*
 * Wraps a product package list category model and keeps a typed handle to its "ModuleCountList"
 * field as field view models are added.
 */
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    public class ProductPackageListCategoryViewModel : CategoryContentViewModel
    {
        public ProductPackageListCategoryViewModel(IProductPackageListCategoryModel model, UpdateDelegate updateDelegate) : base(model, updateDelegate) { }

        /// <summary>
        /// Null until a field named "ModuleCountList" is added; a second such field replaces the
        /// first.
        /// </summary>
        public ProductPackageListFieldViewModel PackageListFieldViewModel { get; set; }

        public override void AddFieldViewModel(IFieldViewModel field)
        {
            // Each field reaches the base regardless of its name.
            base.AddFieldViewModel(field);

            switch (field.Name)
            {
                case "ModuleCountList":
                    // The cast throws InvalidCastException if this name belongs to a field of
                    // another type.
                    PackageListFieldViewModel = (ProductPackageListFieldViewModel)field;
                    break;
            }
        }
    }
}
