/*
 * Keeps a segment list category's read-only flags and per-segment IO module fields in step with
 * two selection fields: the generation profile and the IO module kind. OnFieldAdded caches those
 * two fields as they arrive. Once both exist along with the segment list, it runs
 * ApplyGenerationScenario. After that, OnFieldChanged reruns the scenario when the profile or the
 * segment list changes. It also pushes the IO module kind into every segment whenever that field
 * changes.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class AutomaticChannelPackageSegmentListCategoryModel :
        Base.PackageSegmentListCategoryModel<IAutomaticSegmentField>,
        IAutomaticChannelPackageSegmentListCategoryModel
    {
        /// <summary>
        /// Set only by OnFieldAdded from the field associated with "AutomaticGenerationProfile"; it
        /// stays null until then, which ApplyGenerationScenario guards against.
        /// </summary>
        private IStringSelectionField _automaticGenerationProfileField;
        private IStringSelectionField _ioModuleKindSelectionField;

        public AutomaticChannelPackageSegmentListCategoryModel(ICategoryDefinition definition) : base(definition)
        {
        }

        protected AutomaticChannelPackageSegmentListCategoryModel()
        {
        }

        [XmlIgnore]
        public IStringSelectionField AutomaticGenerationProfileField => _automaticGenerationProfileField;

        [XmlIgnore]
        public IStringSelectionField IoModuleKindSelectionField => _ioModuleKindSelectionField;

        private void UpdateSegmentListWithIoModuleKind()
        {
            foreach (var segment in SegmentListField.Value)
            {
                // Each segment gets its own Duplicate of the category's selection field. Its
                // AvailableList and FilteredList are then replaced with Copy() results taken from
                // the category field at the moment of the change.
                segment.IoModuleTypeSelectionField =
                    (IStringSelectionField)IoModuleKindSelectionField.Duplicate(null);
                segment.IoModuleTypeSelectionField.AvailableList = IoModuleKindSelectionField.AvailableList.Copy();
                segment.IoModuleTypeSelectionField.FilteredList = IoModuleKindSelectionField.FilteredList.Copy();
            }
        }

        /// <summary>
        /// The copy is built from the same Definition and CopyTo fills in the rest; the cached
        /// selection fields are not assigned directly here.
        /// </summary>
        public override ICategoryConfiguration Duplicate()
        {
            var result = new AutomaticChannelPackageSegmentListCategoryModel(Definition);
            CopyTo(result);
            return result;
        }

        private void ApplyGenerationScenario()
        {
            if (SegmentListField == null || _automaticGenerationProfileField == null)
                return;

            // Worked cases: "Automatic" with exactly one product pair whose value is true is
            // switched to "Manual". "Manual" makes segments read-only and their packages editable.
            // Any other value, including "Automatic" with zero or two allowed products, makes
            // segments editable and packages read-only.
            if (_automaticGenerationProfileField.Value == "Automatic" &&
                SegmentListField.AllowedProducts.Count(pair => pair.Value) == 1)
            {
                _automaticGenerationProfileField.Value = "Manual";
            }
            else
            {
                if (_automaticGenerationProfileField.Value == "Manual")
                {
                    foreach (IAutomaticSegmentField segment in SegmentListField.Value)
                    {
                        segment.IsReadOnly = true;

                        foreach (IPackageField<IChannelPackage> package in segment.Value)
                        {
                            package.IsReadOnly = false;
                        }
                    }
                }
                else
                {
                    foreach (IAutomaticSegmentField segment in SegmentListField.Value)
                    {
                        segment.IsReadOnly = false;

                        foreach (IPackageField<IChannelPackage> package in segment.Value)
                        {
                            package.IsReadOnly = true;
                        }
                    }
                }
            }
        }

        protected override void OnFieldChanged(IFieldConfigurationModel field)
        {
            base.OnFieldChanged(field);

            if (SegmentListField == null)
                return;

            // Only profile or segment list changes re-evaluate the read-only scenario; the null
            // check above keeps the SegmentListField.Association lookup from failing.
            if (field.Association.Field == "AutomaticGenerationProfile" ||
                field.Association.Field == SegmentListField.Association.Field)
                ApplyGenerationScenario();

            if (field.Association.Field == "IOModuleKind")
                UpdateSegmentListWithIoModuleKind();
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            base.OnFieldAdded(field);

            switch (field.Association.Field)
            {
                case "AutomaticGenerationProfile":
                    _automaticGenerationProfileField = (IStringSelectionField)field;
                    break;
                case "IOModuleKind":
                    _ioModuleKindSelectionField = (IStringSelectionField)field;
                    break;
            }

            // Fields can be added in any order, so the scenario runs only once all three are
            // present, and again for every field added after that.
            if (SegmentListField != null
                && _ioModuleKindSelectionField != null
                && _automaticGenerationProfileField != null)
            {
                ApplyGenerationScenario();
            }
        }
    }
}
