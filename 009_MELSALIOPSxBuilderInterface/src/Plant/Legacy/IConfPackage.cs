/*
 * A device profile reference: ProfileName is written as an attribute, while Quantity is left out
 * of XML and lives only in memory.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfPackage
    {

        [XmlAttribute("ProfileName")]
        string ProfileName { get; set; }

        [XmlIgnore]
        int Quantity { get; set; }

    }
}
