/*
 * Field view model for automatic channel package segment lists. It creates one
 * AutomaticSegmentViewModel per segment and decides whether segment headers are shown. A segment
 * with a single item starts with its header hidden. Each Update then sets the header flag on every
 * segment from the size of the first value entry.
 */
using System.Linq;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    public class AutomaticChannelPackageSegmentListFieldViewModel : PackageSegmentListFieldViewModelBase<IAutomaticChannelPackageSegmentListField, IAutomaticSegmentField, IChannelPackage>
    {
        public AutomaticChannelPackageSegmentListFieldViewModel(IAutomaticChannelPackageSegmentListField model, FieldUpdatedDelegate fieldUpdatedDelegate)
            : base(model, fieldUpdatedDelegate)
        {
        }

        /// <summary>
        /// After the base update, headers are left unchanged when there is no data or Value is
        /// empty. Otherwise every automatic segment shows its header only when the first entry
        /// holds more than one element: 2 gives true, 1 gives false.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (Data == null) return;

            if (Value.Count() == 0) return;

            bool displayHeader = Value.First().Value.Count() > 1 ? true : false;

            foreach (AutomaticSegmentViewModel viewModel in SegmentViewModels.OfType<AutomaticSegmentViewModel>())
            {
                viewModel.DisplayHeader = displayHeader;
            }
        }

        /// <summary>
        /// Passes on the field-updated delegate. A segment with exactly one item has its header
        /// turned off at creation; otherwise the segment view model keeps its own default.
        /// </summary>
        public override PackageSegmentFieldViewModelBase<IAutomaticSegmentField, IChannelPackage> CreateSegmentViewModel(
            IAutomaticSegmentField segmentModel)
        {
            AutomaticSegmentViewModel viewModel = new AutomaticSegmentViewModel(segmentModel, this.FieldUpdatedDelegate);

            if (viewModel.ItemViewModels.Count() == 1)
            {
                viewModel.DisplayHeader = false;
            }

            return viewModel;
        }
    }
}
