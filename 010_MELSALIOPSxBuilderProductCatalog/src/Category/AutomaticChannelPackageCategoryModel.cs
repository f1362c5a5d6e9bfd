using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    public class AutomaticChannelPackageCategoryModel : PackageCategoryModel<IChannelPackage>
        , IAutomaticChannelPackageListCategoryModel
    {
        IStringSelectionField _automaticGenerationProfileField;
        IIntegerField _globalCountField;
        /// <summary>
        /// Empty at the start, so the first real profile value always counts as a change and sets
        /// the read-only flags.
        /// </summary>
        string _previousGenerationProfile = string.Empty;

        public AutomaticChannelPackageCategoryModel(ICategoryDefinition definition) : base(definition)
        {

        }
        protected AutomaticChannelPackageCategoryModel() : base()
        {
        }

        [XmlIgnore]
        public IIntegerField GlobalCountField
        {
            get { return _globalCountField; }
        }

        [XmlIgnore]
        public IStringSelectionField AutomaticGenerationProfileField
        {
            get { return _automaticGenerationProfileField; }
        }

        private void ApplyGenerationScenario()
        {
            // OnFieldChanged can reach this method before all fields are added, so each one is
            // checked for null here.
            if (ProductCountList == null || _globalCountField == null || _automaticGenerationProfileField == null) return;

            // If only one product is allowed, automatic generation is switched back to manual
            if (ProductCountList.AllowedProducts.Count(pair => pair.Value) == 1 && _automaticGenerationProfileField.Value == "Automatic")
            {
                _automaticGenerationProfileField.Value = "Manual";
                return;
            }
            // If neither the value of the combobox nor the list has been modified, we don't need to update the list
            if (_previousGenerationProfile == _automaticGenerationProfileField.Value) return;
            // Stored before the flags are set: each flag change of a list item comes back here
            // through OnFieldChanged and must stop at the check above.
            _previousGenerationProfile = _automaticGenerationProfileField.Value;

            // If manual is selected, global count should be read-only and individual count should be editable
            if (_automaticGenerationProfileField.Value == "Manual")
            {
                _globalCountField.IsReadOnly = true;
                foreach (var item in ProductCountList.Value)
                    item.IsReadOnly = false;
            }
            else // else the count of the list should be read-only and global count should be editable
            {
                _globalCountField.IsReadOnly = false;
                foreach (var item in ProductCountList.Value)
                    item.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Use this method to refresh all data according to your changes.
        /// </summary>
        protected override void OnFieldChanged(IFieldConfigurationModel field)
        {
            base.OnFieldChanged(field);
            if (ProductCountList == null) return;
            // Items added, removed or replaced in the list need their read-only flags set again
            if (field == ProductCountList) _previousGenerationProfile = string.Empty;
            // If AutomaticGenerationProfileField or From Product has been changed, refresh plan representation
            if (field.Association.Field == "AutomaticGenerationProfile" 
                || field.Association.Field == ProductCountList.Association.Field)
                ApplyGenerationScenario();
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            // The base handler is called first so that ProductCountList is captured before the
            // check at the end.
            base.OnFieldAdded(field);

            switch (field.Association.Field)
            {
                case "AutomaticGenerationProfile":
                    _automaticGenerationProfileField = (IStringSelectionField)field;
                    break;
                case "GlobalChannelCount":
                    _globalCountField = (IIntegerField)field;
                    break;
            }
            // We need to load the parts once the fields have been all defined
            if (ProductCountList != null && _automaticGenerationProfileField != null && _globalCountField != null) ApplyGenerationScenario();
        }

        public override ICategoryConfiguration Duplicate()
        {
            // The copy starts with no fields, and CopyTo adds them, which re-runs OnFieldAdded on
            // the copy.
            var newInstance = new AutomaticChannelPackageCategoryModel(this.Definition);
            CopyTo(newInstance);
            return newInstance;
        }
    }
}
