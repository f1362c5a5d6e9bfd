/*
 * Describes one module placed in a segment. Category, position, reference and description are
 * saved as XML attributes, and its accessories as repeated Accessory elements through
 * AccessoriesSerialized, which shares _AccessoryList with the Accessories property. IsSelected,
 * Module and RuggedizedReference are marked XmlIgnore, so they hold runtime state only and are
 * lost on save and reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product.Module;


namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// V2
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_STB_Module : IConfSTBModule, IItemWithConfAccessory
    {
        #region Constructors

        public Conf_STB_Module()
        {
            _AccessoryList = new List<IConfAccessory>();
        }

        #endregion

        #region Properties
        private const string EmptyString = "";

        /// <summary>
        /// With DefaultValue set to the empty string, XmlSerializer leaves the attribute out when
        /// the value is empty, and reading the file back then leaves the property null rather than
        /// empty.
        /// </summary>
        [System.ComponentModel.DefaultValue(EmptyString)]
        [XmlAttribute]
        public string CategoryGroup { get; set; }

        [XmlAttribute]
        [System.ComponentModel.DefaultValue(EmptyString)]
        public string Category { get; set; }

        [XmlIgnore]
        public bool IsSelected { get; set; }

        [XmlAttribute]
        public string Pos { get; set; }

        [XmlAttribute]
        public string Ref { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        private List<IConfAccessory> _AccessoryList;

        [XmlIgnore]
        public List<IConfAccessory> Accessories
        {
            get { return _AccessoryList; }
            set
            {
                _AccessoryList = value;
            }
        }

        [XmlElement("Accessory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get
            {
                // Every accessory must be a Conf_Accessory, or Cast throws InvalidCastException.
                return _AccessoryList.Cast<Conf_Accessory>().ToArray();
            }

            set
            {
                // Null becomes an empty list, so Accessories is non-null after loading.
                if (value == null)
                {
                    _AccessoryList = new List<IConfAccessory>();
                }
                else
                {
                    _AccessoryList = new List<IConfAccessory>(value.Cast<IConfAccessory>());
                }
            }
        }

        [XmlIgnore]
        public ISTBModule Module { get; set; }

        [XmlIgnore]
        public string RuggedizedReference { get; set; }
        #endregion
    }
}
