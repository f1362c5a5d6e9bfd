/*
 * A plain string field whose value handling comes from PrimitiveFieldModelBase. It adds only the
 * XML type name String and a Duplicate method, which builds a new instance on the same Association
 * and copies this field's state into it.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    [XmlType("String")]
    public class StringFieldModel : PrimitiveFieldModelBase<string>, IStringField
    {
        public StringFieldModel(IFieldAssociation association) : base(association)
        {
        }

        protected StringFieldModel()
        {
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            var cloned = new StringFieldModel(Association);
            CopyTo(cloned);
            return cloned;
        }
    }
}
