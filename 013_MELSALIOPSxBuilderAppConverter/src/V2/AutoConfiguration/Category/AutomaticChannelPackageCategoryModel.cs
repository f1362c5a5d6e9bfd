/*
 * Keeps a channel-package category's edit mode consistent. When the generation profile is
 * "Manual", the per-package counts are editable and the global count is locked; otherwise it is
 * the reverse. OnFieldAdded caches the profile and global-count fields as they arrive, and the
 * base class caches the count list. Once all three exist the scenario is applied, and it is
 * applied again when OnFieldChanged reports a change to the profile or the count list. A single
 * allowed product forces the profile from "Automatic" to "Manual".
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category.Base;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class AutomaticChannelPackageCategoryModel : PackageCategoryModel<IChannelPackage>, IAutomaticChannelPackageListCategoryModel
    {
        /// <summary>
        /// Cached by OnFieldAdded from the field added under "AutomaticGenerationProfile"; stays
        /// null until that field is added.
        /// </summary>
        private IStringSelectionField _automaticGenerationProfileField;

        /// <summary>
        /// Cached from the field added under "GlobalChannelCount"; ApplyGenerationScenario toggles
        /// its read-only flag.
        /// </summary>
        private IIntegerField _globalCountField;

        public AutomaticChannelPackageCategoryModel(ICategoryDefinition definition) : base(definition)
        {
        }

        protected AutomaticChannelPackageCategoryModel()
        {
        }

        [XmlIgnore]
        public IIntegerField GlobalCountField
        {
            get
            {
                return this._globalCountField;
            }
        }

        [XmlIgnore]
        public IStringSelectionField AutomaticGenerationProfileField
        {
            get
            {
                return this._automaticGenerationProfileField;
            }
        }

        private void ApplyGenerationScenario()
        {
            // Does nothing until the count list, the global count and the profile are all present.
            if (this.ProductCountList == null || this._globalCountField == null || this._automaticGenerationProfileField == null) return;

            // Counts only products flagged true: with allowed products {A: true, B: false} the
            // count is 1, so an "Automatic" profile becomes "Manual"; in that case no read-only
            // flag is changed in this call.
            if (this.ProductCountList.AllowedProducts.Count(pair => pair.Value) == 1 && this._automaticGenerationProfileField.Value == "Automatic")
            {
                this._automaticGenerationProfileField.Value = "Manual";
            }
            else
            {

                // Any value other than "Manual", including "Automatic", takes the else branch and
                // locks the per-package fields instead.
                if (this._automaticGenerationProfileField.Value == "Manual")
                {
                    this._globalCountField.IsReadOnly = true;
                    foreach (IPackageField<IChannelPackage> field in this.ProductCountList.Value)
                    {
                        field.IsReadOnly = false;
                    }
                }
                else
                {
                    this._globalCountField.IsReadOnly = false;
                    foreach (IPackageField<IChannelPackage> field in this.ProductCountList.Value)
                    {
                        field.IsReadOnly = true;
                    }
                }
            }
        }

        protected override void OnFieldChanged(IFieldConfigurationModel field)
        {
            base.OnFieldChanged(field);

            if (this.ProductCountList == null) return;

            // A change to the global count field alone does not reapply the scenario.
            if (field.Association.Field == "AutomaticGenerationProfile" || field.Association.Field == this.ProductCountList.Association.Field)
                this.ApplyGenerationScenario();
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            base.OnFieldAdded(field);

            // A field whose type does not match its association makes the cast throw; AddField
            // catches that, removes the field again and logs it.
            switch (field.Association.Field)
            {
                case "AutomaticGenerationProfile":
                    this._automaticGenerationProfileField = (IStringSelectionField)field;
                    break;
                case "GlobalChannelCount":
                    this._globalCountField = (IIntegerField)field;
                    break;
            }

            // Checked after every addition, so the scenario is applied whichever of the three
            // fields arrives last, and again on each later addition.
            if (this.ProductCountList != null && this._automaticGenerationProfileField != null && this._globalCountField != null)
                this.ApplyGenerationScenario();
        }

        public override ICategoryConfiguration Duplicate()
        {
            var clone = new AutomaticChannelPackageCategoryModel(this.Definition);
            // CopyTo adds duplicated fields through AddField, so OnFieldAdded runs on the clone
            // and its cached fields point to the copies, not to this instance's fields.
            this.CopyTo(clone);

            return clone;
        }
    }
}
