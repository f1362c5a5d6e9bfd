/*
 * A module adds a Size attribute to the shared reference, position and accessory data;
 * AccessoriesSpecified follows the XmlSerializer XxxSpecified naming pattern for Accessories.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfModule : IItemWithConfAccessory
    {
        [XmlAttribute("Size")]
        string Size { get; set; }

        bool AccessoriesSpecified { get; }
    }
}
