/*
 * Holds an int field value, XML type Integer, in a private field that starts at 0. The base class
 * reaches that field only through the GetTypedValue and SetTypedValue overrides, which read and
 * write it unchanged.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    [XmlType("Integer")]    
    public class IntegerFieldDataModel : PrimitiveFieldDataModelBase<int>,
        IIntegerField
    {
        private int _value = 0;

        private IntegerFieldDataModel() { }

        protected override int GetTypedValue()
        {
            return _value;
        }

        protected override void SetTypedValue(int value)
        {
            _value = value;
        }
    }
}
