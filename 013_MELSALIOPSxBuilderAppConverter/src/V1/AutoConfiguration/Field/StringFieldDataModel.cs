/*
 * Holds a string field value, XML type String, in a private field that starts null. The typed
 * accessors read and write it unchanged, and the protected constructor lets
 * LargeStringFieldDataModel reuse this storage.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    [XmlType("String")]
    public class StringFieldDataModel : PrimitiveFieldDataModelBase<string>,
        IStringField
    {
        private string _value = null;

        protected StringFieldDataModel() { }

        protected override string GetTypedValue()
        {
            return _value;
        }

        protected override void SetTypedValue(string value)
        {
            _value = value;
        }
    }
}
