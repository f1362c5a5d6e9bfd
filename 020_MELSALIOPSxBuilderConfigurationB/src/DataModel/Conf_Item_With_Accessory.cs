/*
 * Describes a selectable catalog item with position, reference, ruggedized reference, category and
 * description attributes, plus a list of accessories. Accessories is the working list.
 * AccessoriesSerialized exposes that list to XmlSerializer as repeated Accessory elements, casting
 * each item to Conf_Accessory on save and rebuilding the list on load.
 */
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    public class Conf_Item_With_Accessory : MELSALIO.PSxBuilder.Interface.Plant.Legacy.IItemWithConfAccessory
    {
        /// <summary>
        /// Used by the DefaultValue attributes: an empty category string is not written, and a
        /// missing attribute leaves the property null, so "" comes back as null after a round trip.
        /// </summary>
        private const string EmptyString = "";

        private List<MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfAccessory> _AccessoryList;

        public Conf_Item_With_Accessory()
        {
            _AccessoryList = new List<MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfAccessory>();
        }

        //Begin IItemWithAccessory implemetation
        [DefaultValue(EmptyString)]
        [XmlAttribute]
        public string CategoryGroup { get; set; }

        [DefaultValue(EmptyString)]
        [XmlAttribute]
        public string Category { get; set; }

        [XmlAttributeAttribute()]
        public bool IsSelected { get; set; }

        [XmlAttributeAttribute()]
        public string Pos { get; set; }

        [XmlAttributeAttribute()]
        public string Ref { get; set; }

        [XmlAttributeAttribute()]
        public string RuggedizedReference { get; set; }

        [XmlAttributeAttribute()]
        public string Description { get; set; }


        [XmlIgnoreAttribute()]
        public List<MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfAccessory> Accessories
        {
            get
            {
                return _AccessoryList;
            }

            set
            {
                _AccessoryList = value;
            }
        }

        [XmlElement("Accessory")]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get
            {
                // Reads through Accessories, so that list must be non-null and hold only
                // Conf_Accessory items when saving.
                return Accessories.Cast<Conf_Accessory>().ToArray();
            }
            set
            {
                // A null array gives a new empty list; otherwise the list is rebuilt from the
                // array.
                _AccessoryList = (null == value)
                                     ? new List<MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfAccessory>()
                                     : value.Cast<MELSALIO.PSxBuilder.Interface.Plant.Legacy.IConfAccessory>().ToList();
            }
        }

        //End IItemWithAccessory implementation
    }
}
