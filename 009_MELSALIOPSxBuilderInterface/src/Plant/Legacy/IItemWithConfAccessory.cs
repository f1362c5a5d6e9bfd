/*
 * Shared data for racks, modules and STB module entries: Pos, Ref, RuggedizedReference and
 * Description are attributes, and each accessory is a repeated Accessory element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IItemWithConfAccessory
    {
        /// <summary>
        /// CategoryGroup, Category and IsSelected are all XmlIgnore, so they exist only in memory
        /// and are never restored from a saved file.
        /// </summary>
        [XmlIgnore]
        string CategoryGroup { get; set; }

        [XmlIgnore]
        string Category { get; set; }

        [XmlIgnore]
        bool IsSelected { get; set; }

        [XmlAttribute("Pos")]
        string Pos { get; set; }

        [XmlAttribute("Ref")]
        string Ref { get; set; }

        [XmlAttribute("RuggedizedReference")]
        string RuggedizedReference { get; set; }

        [XmlAttribute("Description")]
        string Description { get; set; }

        [XmlElement("Accessory")]
        List<IConfAccessory> Accessories { get; set; }
    }
}
