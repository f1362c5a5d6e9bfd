using System;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELSALIO.Common.Interface.Product;
using Prism;
using System.Linq;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// View Model for PackageSegmentListField
    /// </summary>
    /// <typeparam name="TField">Field with holds the PackageSegmentField list</typeparam>
    /// <typeparam name="TSegment">PackageSegmentField</typeparam>
    /// <typeparam name="TPackage">Package Type</typeparam>
    public class PackageSegmentListFieldViewModelBase<TField, TSegment, TPackage> : FieldViewModel<TField, IEnumerable<TSegment>>
        where TField : class, IFieldValue<IEnumerable<TSegment>>, IFieldConfigurationModel
        where TSegment : class, ISegmentField<TPackage>
        where TPackage : class, IProductPackage
    {
        private PackageSegmentFieldViewModelBase<TSegment, TPackage> _defaultSegmentViewModel;
        private ObservableCollection<PackageSegmentFieldViewModelBase<TSegment, TPackage>> _segmentViewModels = new ObservableCollection<PackageSegmentFieldViewModelBase<TSegment, TPackage>>();

        /// <summary>
        /// View Model for PackageSegmentListField
        /// </summary>
        /// <param name="model">PackageSegmentListField</param>
        /// <param name="fieldUpdatedDelegate">pointer to a function which will be called once the value in the field get updated</param>
        public PackageSegmentListFieldViewModelBase(TField model, FieldUpdatedDelegate fieldUpdatedDelegate) : base(model, fieldUpdatedDelegate)
        {
            Update();
        }

        /// <summary>
        /// Updates the object to use the latest Data object
        /// Applies the update to all objects in the inner list also
        /// </summary>
        public override void Update()
        {
            // The segment view models are rebuilt only when the count differs. If the count stays
            // the same but segments are swapped for other objects, they are not rebound here.
            if (Data.Value.Count() != _segmentViewModels.Count)
            {
                // The recycle step has to run before base.Update so the collection matches the
                // data when the notifications fire.
                RecycleViewModels(Data);
            }

            base.Update();

            // Each segment view model is refreshed after this field, so nested item bindings
            // update as well.
            foreach (PackageSegmentFieldViewModelBase<TSegment, TPackage> segmentViewModel in _segmentViewModels)
            {
                segmentViewModel.Update();
            }
        }

        /// <summary>
        /// Set the data to be managed by this view model
        /// </summary>
        /// <param name="dataModel">Observable field to manage</param>
        public override void SetData(IFieldConfigurationModel dataModel)
        {
            // A null model is ignored and the current binding is kept.
            if (dataModel == null)
            {
                return;
            }

            RecycleViewModels(dataModel);
        }

        /// <summary>
        /// Create new package segment viewmodel
        /// </summary>
        /// <param name="segmentModel">PackageSegmentField model</param>
        /// <returns></returns>
        public virtual PackageSegmentFieldViewModelBase<TSegment, TPackage> CreateSegmentViewModel(TSegment segmentModel)
        {
            return new PackageSegmentFieldViewModelBase<TSegment, TPackage>(segmentModel, FieldUpdatedDelegate);
        }


        public PackageSegmentFieldViewModelBase<TSegment, TPackage> DefaultSegmentViewModel
        {
            get
            {
                return _defaultSegmentViewModel;
            }
        }

        public ObservableCollection<PackageSegmentFieldViewModelBase<TSegment, TPackage>> SegmentViewModels
        {
            get
            {
                return _segmentViewModels;
            }
        }

        /// <summary>
        /// Add or Removes the view model objects by comparing the data with view model
        /// The data model will used for adding, where as it will remove used for removing.
        /// </summary>
        /// <param name="dataModel">Package Segment List Field Model</param>
        private void RecycleViewModels(IFieldConfigurationModel dataModel)
        {
            // The cast throws if dataModel is not a TField.
            var fieldData = (TField)dataModel;

            // The count is captured before adding, so it marks where the new view models start.
            int segmentCount = _segmentViewModels.Count;
            if (segmentCount < fieldData.Value.Count())
            {
                // Segment view models are added first so that the count covers the data before
                // each view model is bound by position.
                _segmentViewModels.AddRange(fieldData.Value.SelectMany(
                    d =>
                    {
                        var list = new List<PackageSegmentFieldViewModelBase<TSegment, TPackage>>();
                        for (int index = segmentCount; index < fieldData.Value.Count(); index++)
                        {
                            list.Add(CreateSegmentViewModel(d));
                        }

                        return list;
                    }));
            }

            // The loop walks a copy because items are removed from the live collection during the
            // loop.
            PackageSegmentFieldViewModelBase<TSegment, TPackage>[] viewModelCopyArray =
                _segmentViewModels.ToArray();

            foreach (PackageSegmentFieldViewModelBase<TSegment, TPackage> viewModel in viewModelCopyArray)
            {
                int index = _segmentViewModels.IndexOf(viewModel);

                // Each view model is bound to the segment at the same index. Any extra view models
                // beyond the data count are removed; for example, with 5 view models and 3
                // segments, indexes 3 and 4 are dropped.
                if (index < fieldData.Value.Count())
                {
                    TSegment segmentField = fieldData.Value.ElementAt(index);
                    viewModel.SetData(segmentField);
                }
                else
                {
                    PackageSegmentFieldViewModelBase<TSegment, TPackage> abandonedViewModel = viewModel;
                    _segmentViewModels.Remove(abandonedViewModel);
                }
            }

            OnPropertyChanged("SegmentViewModels");

            // DefaultValue must not be null. If it is empty, FirstOrDefault gives null, and that
            // null is passed on to the default segment view model.
            var defaultValue = fieldData.DefaultValue.FirstOrDefault();

            // The default segment view model is created once and then rebound on later calls, so
            // its identity stays stable for bindings.
            if (_defaultSegmentViewModel == null)
            {
                _defaultSegmentViewModel = CreateSegmentViewModel(defaultValue);
            }
            else
            {
                _defaultSegmentViewModel.SetData(defaultValue);
            }

            OnPropertyChanged("DefaultSegmentViewModel");

            // The base call rebinds this view model's own subscription last, after its child view
            // models already match the data.
            base.SetData(dataModel);
        }
    }
}
