/*
 * Represents one segment of an island in the legacy control-unit XML, holding its ordered STB
 * modules and its accessories. Each collection lives in a single interface-typed list that code
 * reaches through Module or Accessories. The XML serializer goes through ModuleSerialized and
 * AccessoriesSerialized instead, which convert to and from concrete arrays written as Module and
 * Accessory elements. Index and Length are stored as attributes, while IsSelected and
 * NbAuxPowerSupply are marked XmlIgnore, so they exist only in memory and are lost when the
 * segment is written and read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Conf_Segment:Interface.Plant.Legacy.IConfSegment
    {
        /// <summary>
        /// Both lists start empty so the typed properties are usable before anything is added or
        /// deserialized.
        /// </summary>
        public Conf_Segment()
        {
            _ModuleList = new List<Interface.Plant.Legacy.IConfSTBModule>();
            _AccessoryList = new List<Interface.Plant.Legacy.IConfAccessory>();
        }

        #region Serializable attributs

        private bool isSelectedField;

        private System.Collections.Generic.List<Interface.Plant.Legacy.IConfSTBModule> _ModuleList;
        private System.Collections.Generic.List<Interface.Plant.Legacy.IConfAccessory> _AccessoryList;

        private int indexField;

        private float lengthField;

        private int nbAuxPowerSupplyField;

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsSelected
        {
            get
            {
                return this.isSelectedField;
            }
            set
            {
                this.isSelectedField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public System.Collections.Generic.List<Interface.Plant.Legacy.IConfSTBModule> Module
        {
            get
            {
                return this._ModuleList;
            }
            set
            {
                this._ModuleList = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Module", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_STB_Module[] ModuleSerialized
        {
            get
            {
                // Requires every module to be a Conf_STB_Module, otherwise Cast throws
                // InvalidCastException. The order of the list is the order in which the Module
                // elements are written.
                return this._ModuleList.Cast<Conf_STB_Module>().ToArray();
            }
            set
            {
                // A null array resets the list to empty; otherwise the modules are copied into a
                // new list in array order, replacing the old one.
                if (value == null)
                    this._ModuleList = new List<Interface.Plant.Legacy.IConfSTBModule>();
                else
                {
                    this._ModuleList = new List<Interface.Plant.Legacy.IConfSTBModule>(value.Cast<Interface.Plant.Legacy.IConfSTBModule>());
                }
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public System.Collections.Generic.List<Interface.Plant.Legacy.IConfAccessory> Accessories
        {
            get
            {
                return this._AccessoryList;
            }
            set
            {
                this._AccessoryList = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Accessory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get
            {
                // Works like ModuleSerialized: only Conf_Accessory items can be written, and each
                // read yields a new array.
                return this._AccessoryList.Cast<Conf_Accessory>().ToArray();
            }
            set
            {
                if (value == null)
                    this._AccessoryList = new List<Interface.Plant.Legacy.IConfAccessory>();
                else
                    this._AccessoryList = new List<Interface.Plant.Legacy.IConfAccessory>(value.Cast<Interface.Plant.Legacy.IConfAccessory>());
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        /// <summary>
        /// Kept out of the XML, so a deserialized segment holds 0 here until code sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int NbAuxPowerSupply
        {
            get
            {
                return this.nbAuxPowerSupplyField;
            }
            set
            {
                this.nbAuxPowerSupplyField = value;
            }
        }

        #endregion
    }
}
