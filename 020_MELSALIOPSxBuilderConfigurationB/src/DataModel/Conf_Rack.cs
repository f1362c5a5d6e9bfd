/*
 * Describes a rack with reference, number, size, position, description, category, selection and
 * ruggedized reference attributes, and three child lists: devices, modules and accessories.
 * Devices and modules both hold Conf_Module instances, written as Device and Module elements
 * respectively. Each interface list is mirrored by an array property for XmlSerializer. Writing
 * casts every item to its concrete class and throws InvalidCastException on any other type;
 * reading swaps in a new list, which is empty when the array is null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;
using System.ComponentModel;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_Rack : IConfRack, IConfRackV2, IConfRackV3, IItemWithConfAccessory
    {
        /// <summary>
        /// Default for the category attributes: "" is not written, and a missing attribute leaves
        /// the property null.
        /// </summary>
        private const string EmptyString = "";

        private List<IConfAccessory> _AccessoryList;
        private List<IConfModule> _DeviceList;
        /// <summary>
        /// Initialized at its declaration rather than in the constructor; either way all three
        /// lists are non-null after construction.
        /// </summary>
        private List<IConfModule> _ModuleList = new List<IConfModule>();

        public Conf_Rack()
        {
            _AccessoryList = new List<IConfAccessory>();
            _DeviceList = new List<IConfModule>();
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
        //End IItemWithAccessory implementation

        [XmlIgnoreAttribute()]
        public List<IConfModule> Device
        {
            get
            {
                return _DeviceList;
            }
            set
            {
                _DeviceList = value;
            }
        }

        /// <summary>
        /// Same item type as ModuleSerialized but a separate list, so a module is saved as Device
        /// or Module depending on which list holds it.
        /// </summary>
        [XmlElement("Device")]
        public Conf_Module[] DeviceSerialized
        {
            get
            {
                return _DeviceList.Cast<Conf_Module>().ToArray();
            }
            set
            {
                if (value == null)
                {
                    _DeviceList = new List<IConfModule>();
                }
                else
                {
                    _DeviceList = value.Cast<IConfModule>().ToList();
                }
            }
        }        

        [XmlAttributeAttribute()]
        public string Ref { get; set; }

        [XmlAttributeAttribute()]
        public string Num { get; set; }
        
        [XmlAttributeAttribute()]
        public string Size { get; set; }


        // IItemWithConfAccessory implementation
        [XmlIgnoreAttribute()]
        public List<IConfAccessory> Accessories
        {
            get { return _AccessoryList; }
            // Accepts null, but AccessoriesSerialized then fails on save, so keep a list here when
            // writing.
            set { _AccessoryList = value; }
        }

        [XmlElement("Accessory")]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get { return _AccessoryList.Cast<Conf_Accessory>().ToArray(); }
            set
            {
                if (value == null)
                {
                    _AccessoryList = new List<IConfAccessory>();
                }
                else
                {
                    _AccessoryList = value.Cast<IConfAccessory>().ToList();
                }
            }
        }

        [XmlIgnore]
        public bool AccessoriesSpecified
        {
            // True only when the list exists and has entries. It is get-only and never written
            // itself.
            get { return Accessories != null && Accessories.Count != 0; }
        }

        [XmlAttributeAttribute()]
        public string Pos { get; set; }

        [XmlAttributeAttribute()]
        public string Description { get; set; }

        [XmlIgnoreAttribute()]
        public List<IConfModule> Module
        {
            get { return _ModuleList; }
            set { _ModuleList = value; }
        }

        [XmlElement("Module", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Module[] ModuleSerialized
        {
            get { return _ModuleList.Cast<Conf_Module>().ToArray(); }
            set
            {
                // Follows the same null-to-empty rule as DeviceSerialized, written as a
                // conditional expression.
                _ModuleList = (null == value)
                                  ? new List<IConfModule>()
                                  : value.Cast<IConfModule>().ToList();
            }
        }

        /// <summary>
        /// Ruggedized practice : Used to know the original reference declared by EOL and linked in the ruggedization chart
        /// </summary>
        [XmlAttribute]
        public string RuggedizedReference { get; set; }
    }
}
