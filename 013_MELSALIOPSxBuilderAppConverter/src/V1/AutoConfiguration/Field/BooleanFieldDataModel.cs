/*
 * Implements a boolean field that keeps its value in a private bool, which the primitive base
 * reads and writes through the typed hooks and serializes as a "Value" attribute under the XML
 * type name "Boolean".
 */
using System;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    [XmlType("Boolean")]
    public class BooleanFieldDataModel : PrimitiveFieldDataModelBase<bool>, IBooleanField
    {
        /// <summary>
        /// Starts as false, which matches DefaultValue, so ResetValue returns the field to the same
        /// state as a new one.
        /// </summary>
        private bool _value = false;

        private BooleanFieldDataModel()
        {
        }

        #region IField<bool> Members

        protected override bool GetTypedValue()
        {
            return _value;
        }

        protected override void SetTypedValue(bool value)
        {
            _value = value;
        }
        #endregion
    }
}
