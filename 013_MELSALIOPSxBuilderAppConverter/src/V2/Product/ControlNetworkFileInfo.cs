/*
 * Serializes under the XML type name ControlNetwork, with the network's Name and XmlFileName
 * written as attributes, not child elements.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    [XmlType("ControlNetwork")]
    public class ControlNetworkFileInfo
    {
        #region Properties

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string XmlFileName { get; set; }
        #endregion
    }
}
