/*
 * Maps a ControlUnit root element to just its FileHash and Version attributes; any other content
 * of the document is not read into this type.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "ControlUnit", Namespace = "", IsNullable = false)]
    public class Configuration : IDataModel
    {
        [XmlAttributeAttribute()]
        public string FileHash { get; set; }

        [XmlAttributeAttribute()]
        public string Version { get; set; }
    }
}
