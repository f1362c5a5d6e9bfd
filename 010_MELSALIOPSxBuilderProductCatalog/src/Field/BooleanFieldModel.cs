/*
 * Stores a boolean field, which the primitive base writes as the XML attribute Value under the
 * type name Boolean. Besides duplication, it lets a filtered query result overwrite the current
 * value.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType("Boolean")]
    public class BooleanFieldModel : PrimitiveFieldModelBase<bool>, IBooleanField
    {
        public BooleanFieldModel(IFieldAssociation association) : base(association) {}

        private BooleanFieldModel()
        {
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The copy keeps this field's Association, and the argument is ignored.
            BooleanFieldModel newField = new BooleanFieldModel(Association);
            CopyTo(newField);
            return newField;
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            base.OnFilteredQueryExecuted(ruleResult);

            // Only results that carry a ReturnedValue attachment change the field, and the cast
            // throws unless that attachment is a boxed bool.
            if (ruleResult.Attachements.ContainsKey("ReturnedValue"))
            {
                this.Value = (bool)ruleResult.Attachements["ReturnedValue"];
            }
        }
    }
}
