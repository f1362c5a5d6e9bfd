/*
 * Integer-valued configuration field that takes its value handling from
 * PrimitiveFieldModelBase<int> and is serialised under the XML type name Integer.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType("Integer")]
    public class IntegerFieldModel :
        PrimitiveFieldModelBase<int>,
        Interface.AutoConfiguration.Field.IIntegerField
    {
        // ============================================================================ Constructors
        public IntegerFieldModel(IFieldAssociation association)
            : base(association)
        { }

        private IntegerFieldModel()
        { }

        // ============================================================================ Copying
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // The copy is bound to this field's own Association, then CopyTo transfers the
            // inherited state into it, so the copy stays an IntegerFieldModel.
            IntegerFieldModel copy = new IntegerFieldModel(Association);
            CopyTo(copy);
            return copy;
        }
    }
}
