/*
 * Describes one configured module and its accessories in the legacy control-unit XML, together
 * with the accessory record itself. Conf_Module keeps its accessories in one interface-typed list,
 * exposed as Accessories for code and as AccessoriesSerialized, a Conf_Accessory array that the
 * XML serializer writes as Accessory elements. Selection, position, size, reference, ruggedized
 * reference and description are plain XML attributes. Conf_Accessory is a flat, attribute-only
 * record whose Empty flag marks entries that have no reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Conf_Module:Interface.Plant.Legacy.IConfModule, Interface.Plant.Legacy.IItemWithConfAccessory
    {

        /// <summary>
        /// Starts the accessory list empty so Accessories and AccessoriesSpecified work before any
        /// accessories are added.
        /// </summary>
        public Conf_Module()
        {
            _AccessoryList = new List<Interface.Plant.Legacy.IConfAccessory>();
        }
        #region Serializable attributs

        private bool isSelectedField;
        /// <summary>
        /// Single backing list behind both Accessories and AccessoriesSerialized.
        /// </summary>
        private System.Collections.Generic.List<Interface.Plant.Legacy.IConfAccessory> _AccessoryList;

        private string posField;

        private string sizeField;

        private string refField;

        private string ruggedizedReference;

        private string description;

        [System.Xml.Serialization.XmlAttributeAttribute()]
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos
        {
            get
            {
                return this.posField;
            }
            set
            {
                this.posField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref
        {
            get
            {
                return this.refField;
            }
            set
            {
                this.refField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RuggedizedReference
        {
            get
            {
                return this.ruggedizedReference;
            }
            set
            {
                this.ruggedizedReference = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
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

        [System.Xml.Serialization.XmlElementAttribute("Accessory")]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get
            {
                // Throws InvalidCastException if the list holds any IConfAccessory that isn't a
                // Conf_Accessory. A fresh array is returned on each read, so changing it leaves
                // the list untouched.
                return this._AccessoryList.Cast<Conf_Accessory>().ToArray();
            }
            set
            {
                // Null is turned into an empty list; otherwise the items are copied into a new
                // list, replacing any accessories held before.
                if (value == null)
                    this._AccessoryList = new List<Interface.Plant.Legacy.IConfAccessory>();
                else
                    this._AccessoryList = new List<Interface.Plant.Legacy.IConfAccessory>(value.Cast<Interface.Plant.Legacy.IConfAccessory>());

            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool AccessoriesSpecified
        {
            get
            {
                // True only when the list exists and holds at least one accessory. For example, a
                // module with two accessories gives true and a newly built module gives false.
                return this.Accessories != null && this.Accessories.Count != 0;
            }
        }
        #endregion

    }

    [Serializable]
    public class Conf_Accessory : Interface.Plant.Legacy.IConfAccessory
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get;
            set;
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description
        {
            get;
            set;
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Quantity
        {
            get;
            set;
        }

        /// <summary>
        /// Has only a getter, so the XML serializer skips it. An accessory whose Ref is null or
        /// empty counts as empty, whatever its other fields hold.
        /// </summary>
        public bool Empty
        {
            get { return string.IsNullOrEmpty(this.Ref); }
        }
    }
}
