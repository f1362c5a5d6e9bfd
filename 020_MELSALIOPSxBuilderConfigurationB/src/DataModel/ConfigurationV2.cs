/*
 * Maps a Configuration root element with FileHash and Version attributes and one Global child. A
 * missing Global element leaves GlobalNode null.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "Configuration", Namespace = "", IsNullable = false)]
    public class ConfigurationV2 : IDataModel
    {
        [XmlAttributeAttribute()]
        public string FileHash { get; set; }

        [XmlAttributeAttribute()]
        public string Version { get; set; }

        [XmlElement("Global", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Global GlobalNode { get; set; }
    }
}
