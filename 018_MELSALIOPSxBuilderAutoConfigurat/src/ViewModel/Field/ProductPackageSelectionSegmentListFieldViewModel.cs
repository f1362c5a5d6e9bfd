/*
 * Presents a list field of product selection segments to the UI. The base field view model tracks
 * the model's changes, while this class holds an observable collection of per-segment view models
 * plus one default segment view model, both exposed read-only to bindings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    public class ProductPackageSelectionSegmentListFieldViewModel<TField, TSegment> : FieldViewModel<TField, IEnumerable<TSegment>>
        where TField : class, ISegmentListField<TSegment>, IFieldConfigurationModel
        where TSegment : class, IProductSelectionSegmentField
    {
        private ProductPackageSelectionSegmentViewModel _defaultSegmentViewModel;
        private readonly ObservableCollection<ProductPackageSelectionSegmentViewModel> _segmentViewModels = new ObservableCollection<ProductPackageSelectionSegmentViewModel>();

        public ProductPackageSelectionSegmentListFieldViewModel(TField model, FieldUpdatedDelegate fieldUpdatedDelegate) : base(model, fieldUpdatedDelegate)
        {
            Update();
        }

        /// <summary>
        /// Factory for one segment view model, virtual so a derived list can supply its own segment
        /// type. It hands on this field's update callback, so edits in a segment report through the
        /// same delegate.
        /// </summary>
        public virtual ProductPackageSelectionSegmentViewModel CreateSegmentViewModel(TSegment segmentModel)
        {
            return new ProductPackageSelectionSegmentViewModel(segmentModel, FieldUpdatedDelegate);
        }

        public ProductPackageSelectionSegmentViewModel DefaultSegmentViewModel
        {
            get
            {
                return _defaultSegmentViewModel;
            }
        }

        public ObservableCollection<ProductPackageSelectionSegmentViewModel> SegmentViewModels
        {
            get
            {
                return _segmentViewModels;
            }
        }

        /// <summary>
        /// A segment counts as new when no held view model's Data equals the given model by ==, so
        /// an empty collection makes every segment new.
        /// </summary>
        private bool IsNewSegment(TSegment model)
        {
            return !_segmentViewModels.Any(v => v.Data == model);
        }
    }
}
