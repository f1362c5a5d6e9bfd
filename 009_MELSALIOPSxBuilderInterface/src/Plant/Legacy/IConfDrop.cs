/*
 * One drop: each Rack is a repeated element inside it; Type, Num and the UseRuggedizedHardware
 * flag are attributes; AreaName comes in as an element through ILocalizedItem. ProductList has no
 * XML attribute, unlike the members around it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfDrop : ILocalizedItem 
    {
        [XmlElement("Rack")]
        List<IConfRack> Rack { get; set; }

        List<IItemWithConfAccessory> ProductList { get; set; }

        [XmlAttribute("Type")]
        string Type { get; set; }

        [XmlAttribute("Num")]
        string Num { get; set; }

        [XmlAttribute("UseRuggedizedHardware")]
        bool UseRuggedizedHardware { get; set; }
    }
}
