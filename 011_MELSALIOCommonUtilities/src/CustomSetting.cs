/*
 * One key/value pair, which XmlSerializer writes as a Setting element carrying Key and Value
 * attributes.
 */
using System.Xml.Serialization;

namespace MELSALIO.Common.Utilities
{
    [XmlRoot("Setting")]
    public class CustomSetting
    {
        [XmlAttribute]
        public string  Key { set; get; }
        [XmlAttribute]
        public string Value { set; get; }
    }
}
