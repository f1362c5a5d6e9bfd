/*
 * Describes a module with position, size, reference, ruggedized reference, description, category
 * and selection attributes, plus a list of accessories. Accessories is the working list.
 * AccessoriesSerialized mirrors it as repeated Accessory elements, casting to Conf_Accessory on
 * save and replacing the list on load, with a null array giving an empty one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_Module : IConfModule, IItemWithConfAccessory
    {
        /// <summary>
        /// Used by DefaultValue below: empty category strings are left out of the XML and come back
        /// as null.
        /// </summary>
        private const string EmptyString = "";

        private List<IConfAccessory> _AccessoryList;

        public Conf_Module()
        {
            _AccessoryList = new List<IConfAccessory>();
        }

        //Begin IItemWithAccessory implementation
        [DefaultValue(EmptyString)]
        [XmlAttribute]
        public string CategoryGroup { get; set; }

        [DefaultValue(EmptyString)]
        [XmlAttributeAttribute()]
        public string Category { get; set; }

        [XmlAttributeAttribute()]
        public bool IsSelected { get; set; }
        //End IItemWithAccessory implementation

        [XmlAttributeAttribute()]
        public string Pos { get; set; }

        [XmlAttributeAttribute()]
        public string Size { get; set; }


        [XmlAttributeAttribute()]
        public string Ref { get; set; }

        /// <summary>
        /// Ruggedized practice : Used to know the original reference declared by EOL and linked in the ruggedization chart
        /// </summary>
        [XmlAttribute]
        public string RuggedizedReference { get; set; }
        
        [XmlAttributeAttribute()]
        public string Description { get; set; }


        [XmlIgnoreAttribute()]
        public List<IConfAccessory> Accessories
        {
            get { return _AccessoryList; }
            // Accepts null, but the list must be non-null when saving because
            // AccessoriesSerialized reads it.
            set { _AccessoryList = value; }
        }

        [XmlElement("Accessory")]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get { return _AccessoryList.Cast<Conf_Accessory>().ToArray(); }
            set
            {
                _AccessoryList = (null == value)
                                     ? new List<IConfAccessory>()
                                     : value.Cast<IConfAccessory>().ToList();
            }
        }

        [XmlIgnore]
        public bool AccessoriesSpecified
        {
            // True only when the list exists and has at least one entry. It is get-only and marked
            // XmlIgnore, so it is never written itself.
            get { return Accessories != null && Accessories.Count != 0; }
        }
    }
}
