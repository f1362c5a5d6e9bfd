/*
 * Wraps a channel package segment list category model and keeps a typed handle to its
 * "ChannelPackageSegmentList" field as field view models are added.
 */
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category
{
    public class ChannelPackageSegmentListCategoryViewModel : CategoryContentViewModel
    {
        public ChannelPackageSegmentListCategoryViewModel(IChannelPackageSegmentListCategoryModel model, UpdateDelegate updateDelegate)
            : base(model, updateDelegate) { }

        /// <summary>
        /// Remains null until a field with the matching name is added; a repeated name overwrites
        /// the earlier reference.
        /// </summary>
        public ChannelPackageSegmentListFieldViewModel PackageSegmentListFieldViewModel { get; set; }

        public override void AddFieldViewModel(IFieldViewModel field)
        {
            // The base receives every field, so unmatched names still get added.
            base.AddFieldViewModel(field);

            switch (field.Name)
            {
                case "ChannelPackageSegmentList":
                    // The cast throws InvalidCastException if a field with this name has another
                    // type.
                    PackageSegmentListFieldViewModel = (ChannelPackageSegmentListFieldViewModel)field;
                    break;
            }
        }
    }
}
