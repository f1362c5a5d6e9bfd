/*
 * A rack shape whose Device list maps to repeated Module elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfRackV2 : IItemWithConfAccessory
    {
        [XmlElement("Module")]
        List<IConfModule> Device { get; set; }
    }
}
