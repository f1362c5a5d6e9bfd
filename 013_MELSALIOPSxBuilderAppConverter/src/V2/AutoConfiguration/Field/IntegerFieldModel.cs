/*
 * Integer field model that the XML serializer writes under the type name "Integer". Duplicate
 * builds a new instance on the same association and fills it through the inherited CopyTo.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    [XmlType("Integer")]
    public class IntegerFieldModel : PrimitiveFieldModelBase<int>, IIntegerField
    {
        public IntegerFieldModel(IFieldAssociation association) : base(association)
        {
        }

        private IntegerFieldModel()
        {
        }

        /// <summary>
        /// The association argument is not used; the clone always gets this field's Association.
        /// </summary>
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            var clone = new IntegerFieldModel(Association);
            CopyTo(clone);

            return clone;
        }
    }
}
