/*
 * An island built from Segment elements, with Length and NbModulesConfigured attributes and an
 * AreaName element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfIsland : ILocalizedItem
    {
        [XmlElement("Segment")]
        List<IConfSegment> Segment { get; set; }

        [XmlAttribute("Length")]
        float Length { get; set; }

        [XmlAttribute("NbModulesConfigured")]
        int NbModulesConfigured { get; set; }

        /// <summary>
        /// IslandKey is never read from or written to XML, so after a load it holds only what code
        /// assigns.
        /// </summary>
        [XmlIgnore]
        int IslandKey { get; set; }
    }
}
