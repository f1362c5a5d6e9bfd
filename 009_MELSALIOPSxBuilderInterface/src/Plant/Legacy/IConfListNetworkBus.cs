/*
 * Wraps the network bus list; BusList is written as repeated NetworkBus elements, so the XML name
 * differs from the property name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfListNetworkBus
    {
        [XmlElement("NetworkBus")]
        List<IConfNetworkBus> BusList { get; set; }
    }
}
