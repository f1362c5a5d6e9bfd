/*
 * Models a drop holding racks and product items, plus area name, number, type and a
 * ruggedized-hardware flag as attributes. Each interface list is mirrored by a concrete array for
 * XmlSerializer. Writing casts every item to Conf_Rack or Conf_Item_With_Accessory, and reading
 * replaces the list, with a null array giving an empty one.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_Drop : IConfDrop, ILocalizedItem
    {
        private List<IConfRack> _RackList;
        private List<IItemWithConfAccessory> _ProductList;

        public Conf_Drop()
        {
            _RackList = new List<IConfRack>();
            _ProductList = new List<IItemWithConfAccessory>();
        }

        [XmlIgnoreAttribute()]
        public List<IConfRack> Rack
        {
            get
            {
                return _RackList;
            }
            set
            {
                _RackList = value;
            }
        }

        [XmlElement("Rack")]
        public Conf_Rack[] RackSerialized
        {
            get
            {
                // Throws InvalidCastException on save if any rack is not a Conf_Rack.
                return _RackList.Cast<Conf_Rack>().ToArray();
            }
            set
            {
                if (value == null)
                {
                    _RackList = new List<IConfRack>();
                }
                else
                {
                    _RackList = value.Cast<IConfRack>().ToList();
                }
            }
        }

        [XmlAttributeAttribute()]
        public string Type { get; set; }

        [XmlAttributeAttribute()]
        public string Num { get; set; }

        [XmlAttributeAttribute()]
        public string AreaName { get; set; }

        /// <summary>
        /// Has no DefaultValue, so the flag is always written and reads back as false when the
        /// attribute is absent.
        /// </summary>
        [XmlAttributeAttribute()]
        public bool UseRuggedizedHardware { get; set; }

        // IItemWithConfAccessory implementation
        [XmlIgnoreAttribute()]
        public List<IItemWithConfAccessory> ProductList
        {
            get { return _ProductList; }
            set { _ProductList = value; }
        }

        /// <summary>
        /// Each product is written as its own ProductList element, with no wrapper element around
        /// them.
        /// </summary>
        [XmlElement("ProductList")]
        public Conf_Item_With_Accessory[] ProductListSerialized
        {
            get { return _ProductList.Cast<Conf_Item_With_Accessory>().ToArray(); }
            set
            {
                // Same null-to-empty rule as RackSerialized, written as a conditional expression.
                _ProductList = (null == value)
                                   ? new List<IItemWithConfAccessory>()
                                   : value.Cast<IItemWithConfAccessory>().ToList();
            }
        }
    }
}
