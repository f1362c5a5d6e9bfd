/*
 * Maps one key/value pair to a Setting XML element with Key and Value attributes.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.BillOfMaterial
{
    [XmlRoot("Setting")]
    public class CustomSetting
    {
        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
