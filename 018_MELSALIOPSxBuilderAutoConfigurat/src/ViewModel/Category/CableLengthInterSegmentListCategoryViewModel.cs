/*
 * Wraps a cable-length category model and keeps a typed handle to its "CableLengthPerSegment"
 * field as field view models are added.
 */
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category
{
    public class CableLengthInterSegmentListCategoryViewModel : CategoryContentViewModel
    {
        public CableLengthInterSegmentListCategoryViewModel(ICableLengthCategory model, UpdateDelegate updateDelegate)
            : base(model, updateDelegate) { }

        /// <summary>
        /// Stays null until a field with the matching name is added; a later field with that name
        /// replaces it.
        /// </summary>
        public CableSegmentListFieldViewModel SegmentListFieldViewModel { get; set; }

        public override void AddFieldViewModel(IFieldViewModel field)
        {
            // Every field goes to the base first, whether or not its name matches.
            base.AddFieldViewModel(field);

            switch (field.Name)
            {
                case "CableLengthPerSegment":
                    // The cast throws InvalidCastException if this name belongs to a field of
                    // another type.
                    SegmentListFieldViewModel = (CableSegmentListFieldViewModel)field;
                    break;
            }
        }
    }
}
