/*
 * Maps a ControlNetwork XML element whose Name and XmlFileName attributes pair a control network
 * name with an XML file name.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    [XmlType("ControlNetwork")]
    public class ControlNetworkFileInfo
    {
        [XmlAttribute]
        public string Name
        {
            get;
            set;
        }

        [XmlAttribute]
        public string XmlFileName
        {
            get;
            set;
        }
    }
}
