/*
 * Locates a bus master through its Bus, Drop, Rack and Pos attributes, plus the module reference,
 * the area name and a display module name.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfNetworkBusMaster
    {
        [XmlAttribute("Bus")]
        string Bus { get; set; }

        [XmlAttribute("Drop")]
        string Drop { get; set; }

        [XmlAttribute("Rack")]
        string Rack { get; set; }

        [XmlAttribute("Pos")]
        string Pos { get; set; }

        [XmlAttribute("ModuleReference")]
        string ModuleReference { get; set; }

        [XmlAttribute("AreaName")]
        string AreaName { get; set; }

        /// <summary>
        /// DisplayAreaName and ModuleLocation are get-only and left out of XML, so the
        /// implementation computes them and a load never restores them.
        /// </summary>
        [XmlIgnore]
        string DisplayAreaName { get; }

        [XmlAttribute("DisplayModuleName")]
        string DisplayModuleName { get; set; }

        [XmlIgnore]
        string ModuleLocation { get; }

        /// <summary>
        /// BusType has no XML attribute, unlike the members above it.
        /// </summary>
        Enum.BusTypeEnum BusType { get; set; }
    }
}
