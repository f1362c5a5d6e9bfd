/*
 * Holds the legacy configuration entry for one STB module, mapped to XML by XmlSerializer. Pos,
 * Ref and Description become attributes, and accessories become repeated Accessory elements. The
 * selection flag, the resolved Module and the rugged reference stay in memory only. For modules on
 * the distributed bus, ConfigurationModelV3 fills Module from Ref after load.
 */
#region Usings


using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
#endregion Usings

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Conf_STB_Module : IConfSTBModule, IItemWithConfAccessory
    {
        #region Constructors

       
        public Conf_STB_Module()
        {
            _AccessoryList = new List<IConfAccessory>();
        }

        #endregion Constructors

        #region Propeties

        [XmlIgnore]
        public bool IsSelected { get; set; }

        [XmlAttribute]
        public string Pos { get; set; }
        
        [XmlAttribute]
        public string Ref { get; set; }
        
        [XmlAttribute]
        public string Description { get; set; }

        [XmlIgnore]
        public List<IConfAccessory> Accessories
        {
            get { return _AccessoryList; }
            set { _AccessoryList = value; }
        }
        
        [XmlElement("Accessory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Accessory[] AccessoriesSerialized
        {
            // Each accessory must be a Conf_Accessory, otherwise the cast throws while the array
            // is built.
            get { return _AccessoryList.Cast<Conf_Accessory>().ToArray(); }
            set
            {
                // A null array yields an empty list rather than null, so Accessories stays
                // non-null after load.
                if (value == null) this._AccessoryList = new List<IConfAccessory>();
                else this._AccessoryList = new List<IConfAccessory>(value.Cast<IConfAccessory>());
            }
        }

        [XmlIgnore]
        public ISTBModule Module { get; set; }
       
        [XmlIgnore]
        public string RuggedizedReference { get; set; }



        #endregion Properties

        #region Private data

        private List<IConfAccessory> _AccessoryList;

        #endregion Private data
    }
}
