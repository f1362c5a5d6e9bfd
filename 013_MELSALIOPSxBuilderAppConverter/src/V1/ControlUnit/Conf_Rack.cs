/*
 * Describes a rack with its attributes, the devices and modules placed in it, and its accessories.
 * Each of the three collections is one interface-typed list reached in two ways: an XmlIgnore
 * property for code, and a concrete-array property that XmlSerializer writes as repeated Device,
 * Module or Accessory elements. The array setters copy incoming arrays into new lists and turn
 * null into an empty list. The list setters store whatever they are given. Devices and modules
 * both use Conf_Module as their element type but stay in separate lists.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Interface.Plant.Legacy;
    using System.Linq;


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    public class Conf_Rack : IConfRack, IConfRackV2, IConfRackV3, IItemWithConfAccessory {
        private System.Collections.Generic.List<IConfAccessory> _AccessoryList;
        /// <summary>
        /// _ModuleList gets its empty list from the initializer, and the other two lists get theirs
        /// in the constructor, so all three start empty.
        /// </summary>
        private System.Collections.Generic.List<IConfModule> _ModuleList = new System.Collections.Generic.List<IConfModule>();
        private System.Collections.Generic.List<IConfModule> _DeviceList;

        public Conf_Rack() {
            _AccessoryList = new List<IConfAccessory>();
            _DeviceList = new List<IConfModule>();
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsSelected {
            get;
            set;
        }

        [XmlIgnore]
        public System.Collections.Generic.List<IConfModule> Device {
            get {
                return _DeviceList;
            }
            set {
                // Stored as given, including null; DeviceSerialized reads the field without a null
                // check.
                _DeviceList = value;
            }
        }

        [XmlElement("Device")]
        public Conf_Module[] DeviceSerialized {
            get {
                // Every entry must be a Conf_Module, because Cast throws InvalidCastException on
                // any other IConfModule implementation.
                return _DeviceList.Cast<Conf_Module>().ToArray();
            }
            set {
                // The array is copied into a fresh list, so editing Device later does not touch
                // the deserialized array.
                if (value == null) _DeviceList = new List<IConfModule>(); else _DeviceList = new List<IConfModule>(value.Cast<IConfModule>());
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Num {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Size {
            get;
            set;
        }

        [XmlIgnore]
        public System.Collections.Generic.List<IConfAccessory> Accessories {
            get {
                return _AccessoryList;
            }
            set {
                // Like the other list setters, this one accepts null, which the array getter below
                // does not handle.
                _AccessoryList = value;
            }
        }

        [XmlElement("Accessory")]
        public Conf_Accessory[] AccessoriesSerialized {
            get {
				// Every entry must be a Conf_Accessory for the Cast to succeed.
				return _AccessoryList.Cast<Conf_Accessory>().ToArray();
            }
            set {
				if (value == null) _AccessoryList = new System.Collections.Generic.List<IConfAccessory>(); else _AccessoryList = new System.Collections.Generic.List<IConfAccessory>(value.Cast<IConfAccessory>());
            }
        }

        [XmlIgnore]
        public bool AccessoriesSpecified {
            get {
                // Gives false both for a null list, which the Accessories setter allows, and for
                // an empty one.
                return Accessories != null && Accessories.Count != 0;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Pos {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get;
            set;
        }

        [XmlIgnore]
        public System.Collections.Generic.List<IConfModule> Module {
            get {
                return _ModuleList;
            }
            set {
                _ModuleList = value;
            }
        }

        [XmlElement("Module", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Module[] ModuleSerialized {
            get {
                // Every entry must be a Conf_Module; a module added through another IConfModule
                // implementation makes this cast throw.
                return _ModuleList.Cast<Conf_Module>().ToArray();
            }
            set {
                // A null array becomes an empty list; otherwise the array is copied into a fresh
                // list.
                if (value == null) _ModuleList = new List<IConfModule>(); else _ModuleList = new List<IConfModule>(value.Cast<IConfModule>());
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RuggedizedReference {
            get;
            set;
        }
    }
}
