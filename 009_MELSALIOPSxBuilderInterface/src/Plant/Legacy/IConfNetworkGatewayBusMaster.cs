/*
 * The gateway form of a bus master, which adds a BusName attribute.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfNetworkGatewayBusMaster : IConfNetworkBusMaster
    {
        [XmlIgnore]
        new string DisplayAreaName { get; }

        [XmlAttribute("BusName")]
        string BusName { get; set; }
    }
}
