/*
 * Keeps a segment-list category's editable parts in step with two selection fields: a generation
 * profile and an IO module kind. OnFieldAdded stores each selection field as it arrives, matched
 * by its association name. Once the segment list and both selections exist, it runs
 * ApplyGenerationScenario. OnFieldChanged reruns the scenario when the profile or the segment list
 * changes. When the IO module kind changes, it gives every segment its own copy of that selection
 * instead.
 */
using System.Xml.Serialization;
using System.Linq;
using System;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    [Serializable]
    public class AutomaticChannelPackageSegmentListCategoryModel : PackageSegmentListCategoryModel<IAutomaticSegmentField>, IAutomaticChannelPackageSegmentListCategoryModel
    {
        /// <summary>
        /// Both selection fields are set only in OnFieldAdded and stay null until a field with the
        /// matching association name is added. ApplyGenerationScenario returns early while the
        /// profile is still null.
        /// </summary>
        private IStringSelectionField _automaticGenerationProfileField;
        private IStringSelectionField _ioModuleKindSelectionField;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AutomaticChannelPackageSegmentListCategoryModel" /> class.
        /// </summary>
        /// <param name="definition">The category definition.</param>
        public AutomaticChannelPackageSegmentListCategoryModel(ICategoryDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="AutomaticChannelPackageSegmentListCategoryModel" /> class from being created.
        /// </summary>
        /// <remarks>
        ///     This constructor is needed to support deserialisation.
        /// </remarks>
        protected AutomaticChannelPackageSegmentListCategoryModel()
        {
        }

        /// <summary>
        ///     The automatic generation profile field.
        /// </summary>
        [XmlIgnore]
        public IStringSelectionField AutomaticGenerationProfileField
        {
            get { return _automaticGenerationProfileField; }
        }

        /// <summary>
        ///     The io module kind selection field.
        /// </summary>
        [XmlIgnore]
        public IStringSelectionField IoModuleKindSelectionField
        {
            get { return _ioModuleKindSelectionField; }
        }

        private void UpdateSegmentListWithIoModuleKind()
        {
            // Only the segments in the list at this moment are updated. This class refreshes them
            // again only when the IOModuleKind field changes.
            foreach (var segment in SegmentListField.Value)
            {
                // NOTE : Do not simply assign the IoModuleKindSelectionField reference because each instance of an IAutomaticSegmentField requires a unique instance of an IoModuleKindSelectionField - this ensures each field will have different field status'. 
                segment.IoModuleTypeSelectionField = (IStringSelectionField) IoModuleKindSelectionField.Duplicate(null);

                // The available and filtered lists are set on each new duplicate from the category
                // field through ObjectExtensions.Copy, after the duplicate has been assigned to
                // the segment.
                segment.IoModuleTypeSelectionField.AvailableList = ObjectExtensions.Copy(IoModuleKindSelectionField.AvailableList);
                segment.IoModuleTypeSelectionField.FilteredList = ObjectExtensions.Copy(IoModuleKindSelectionField.FilteredList);
            }
        }

        /// <summary>
        ///     Duplicate this category configuration model.
        /// </summary>
        /// <returns>
        ///     A copy of the configuration item.
        /// </returns>
        public override ICategoryConfiguration Duplicate()
        {
            // The copy is built from the same Definition, and CopyTo then carries the state
            // handled by the base class into it.
            var copy = new AutomaticChannelPackageSegmentListCategoryModel(Definition);

            CopyTo(copy);

            return copy;
        }

        void ApplyGenerationScenario()
        {
            // Nothing happens until both the segment list and the profile field are known. Calls
            // made while fields are still being added leave the read-only flags untouched.
            if (SegmentListField == null || _automaticGenerationProfileField == null)
            {
                return;
            }

            if (_automaticGenerationProfileField.Value == "Automatic")
            {
                // Counts AllowedProducts entries whose value is true. With {A: true, B: false, C:
                // true} the count is 2 and Automatic is kept. With only A true the count is 1, so
                // the profile is forced to Manual and the method returns before setting any
                // read-only flags in this call.
                var numberOfApplicableSegments = SegmentListField.AllowedProducts.Count(pair => pair.Value);
                if (numberOfApplicableSegments == 1)
                {
                    _automaticGenerationProfileField.Value = "Manual";
                    return;
                }
            }

            // Manual locks each list item and unlocks the segments inside it. Any other value does
            // the reverse, including Automatic with zero or several allowed products.
            if (_automaticGenerationProfileField.Value == "Manual")
            {
                foreach (var item in SegmentListField.Value)
                {
                    item.IsReadOnly = true;
                    foreach (var segment in item.Value)
                    {
                        segment.IsReadOnly = false;
                    }
                }
            }
            else
            {
                foreach (var item in SegmentListField.Value)
                {
                    item.IsReadOnly = false;
                    foreach (var segment in item.Value)
                    {
                        segment.IsReadOnly = true;
                    }
                }
            }
        }

        protected override void OnFieldChanged(IFieldConfigurationModel field)
        {
            // Base handling runs first. Both checks below depend on the segment list, so nothing
            // is done while it is missing.
            base.OnFieldChanged(field);

            if (SegmentListField == null)
            {
                return;
            }

            if (field.Association.Field == "AutomaticGenerationProfile" || field.Association.Field == SegmentListField.Association.Field)
            {
                ApplyGenerationScenario();
            }
            if (field.Association.Field == "IOModuleKind")
            {
                UpdateSegmentListWithIoModuleKind();
            }
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            base.OnFieldAdded(field);

            switch (field.Association.Field)
            {
                case "AutomaticGenerationProfile":
                    _automaticGenerationProfileField = (IStringSelectionField) field;
                    break;

                case "IOModuleKind":
                    _ioModuleKindSelectionField = (IStringSelectionField) field;
                    break;
            }

            // The scenario waits until the segment list and both selection fields exist, whatever
            // order they are added in. The IO module kind field is not read by the scenario, yet
            // it is still required here.
            if (SegmentListField != null && _ioModuleKindSelectionField != null && _automaticGenerationProfileField != null)
            {
                ApplyGenerationScenario();
            }
        }
    }
}
