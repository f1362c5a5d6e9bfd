/*
 * Adds the XML attribute "Value" to fields whose value type is primitive. SerializableValue reads
 * and writes through the same GetTypedValue and SetTypedValue hooks as Value, so loading from XML
 * fills the subclass's storage directly. Value itself is XmlIgnore, which makes this attribute the
 * only place the field's value appears in the XML.
 */
#region AutoConfigurationModels

using System.Xml;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    /// <summary>
    /// Base class for all managed fields, responsible of 
    /// Generic parameter + serializable property implementation
    /// </summary>
    public abstract class PrimitiveFieldDataModelBase<BaseValueType> : GenericFieldDataModelBase<BaseValueType>
    {
        protected PrimitiveFieldDataModelBase()
        {
        }

        /// <summary>
        /// Only works for value types that XmlSerializer can write as an attribute, such as bool,
        /// int or string.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Value")]
        public BaseValueType SerializableValue
        {
            get { return GetTypedValue(); }
            set { SetTypedValue(value); }
        }
    }
}
#endregion
