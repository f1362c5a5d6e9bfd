/*
 * A rack shape whose Module list maps to Module elements with Order = 4, which fixes their place
 * in the element sequence.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfRackV3 : IItemWithConfAccessory
    {
        [XmlElement("Module", Order = 4)]
        List<IConfModule> Module { get; set; }
    }
}
