/*
 * A rack merges the V2 and V3 rack shapes with its own Num and Size attributes;
 * AccessoriesSpecified follows the XmlSerializer Specified naming pattern for Accessories.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfRack : IConfRackV2, IConfRackV3, IItemWithConfAccessory
    {
        [XmlAttribute("Num")]
        string Num { get; set; }

        [XmlAttribute("Size")]
        string Size { get; set; }

        bool AccessoriesSpecified { get; }
    }
}
