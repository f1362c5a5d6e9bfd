/*
 * Describes one module with its attributes and its accessories for XML serialization. The
 * accessories live in one interface-typed list that code reaches through Accessories.
 * XmlSerializer reads and writes the same list through AccessoriesSerialized as repeated Accessory
 * elements. AccessoriesSpecified reports whether that list has any items.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Interface.Plant.Legacy;

    using System.Linq;


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    public class Conf_Module : IConfModule, IItemWithConfAccessory {
        private System.Collections.Generic.List<IConfAccessory> _AccessoryList;

        public Conf_Module() {
			_AccessoryList = new List<IConfAccessory>();
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSelected {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Size {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RuggedizedReference {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get;
            set;
        }

        [XmlIgnore]
        public System.Collections.Generic.List<IConfAccessory> Accessories {
            get {
                return _AccessoryList;
            }
            set {
                // The list is stored as given, including null, whereas AccessoriesSerialized reads
                // it without a null check, so callers should assign a list.
                _AccessoryList = value;
            }
        }

        [XmlElement("Accessory")]
        public Conf_Accessory[] AccessoriesSerialized {
            get {
				// Every entry must be a Conf_Accessory, because Cast throws InvalidCastException
				// on any other IConfAccessory implementation.
				return _AccessoryList.Cast<Conf_Accessory>().ToArray();
            }
            set {
				// The array is copied into a new list, so later edits to Accessories do not write
				// back into the deserialized array. A null array becomes an empty list.
				if (value == null) _AccessoryList = new List<IConfAccessory>(); else _AccessoryList = new List<IConfAccessory>(value.Cast<IConfAccessory>());
            }
        }

        [XmlIgnore]
        public bool AccessoriesSpecified {
            get {
                // Checks for null because the Accessories setter accepts null; an empty list also
                // gives false.
                return Accessories != null && Accessories.Count != 0;
            }
        }
    }
}
