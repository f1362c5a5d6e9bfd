/*
 * The root of a legacy configuration: Comment and Type attributes, the bus list, the network bus
 * wrapper, and a flag that records whether accessories were already edited.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface ILegacyConfiguration : IDataModel
    {
        [XmlAttribute("Comment")]
        string Comment { get; set; }

        [XmlAttribute("Type")]
        string Type { get; set; }

        List<IConfBus> Bus { get; set; }

        IConfListNetworkBus NetworkBus { get; set; }

        bool IsAccessoriesAlreadyEdited { get; set; }
    }
}
