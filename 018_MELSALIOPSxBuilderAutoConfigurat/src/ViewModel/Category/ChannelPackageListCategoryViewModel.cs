/*
 * Wraps a channel package list category model and keeps a typed handle to its "ChannelCountList"
 * field as field view models are added.
 */
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category
{
    public class ChannelPackageListCategoryViewModel : CategoryContentViewModel
    {
        public ChannelPackageListCategoryViewModel(IChannelPackageListCategoryModel model, UpdateDelegate updateDelegate)
            : base(model, updateDelegate) { }

        /// <summary>
        /// Null until a field named "ChannelCountList" arrives; if two such fields are added, the
        /// last one wins.
        /// </summary>
        public ChannelPackageListFieldViewModel PackageListFieldViewModel { get; set; }

        public override void AddFieldViewModel(IFieldViewModel field)
        {
            // Every field reaches the base, including ones this switch ignores.
            base.AddFieldViewModel(field);

            switch (field.Name)
            {
                case "ChannelCountList":
                    // The cast fails with InvalidCastException if this name belongs to a field of
                    // another type.
                    PackageListFieldViewModel = (ChannelPackageListFieldViewModel)field;
                    break;
            }
        }
    }
}
