/*
 * The root ControlUnit element of a configuration document. It holds header attributes for hash,
 * version, type and accessory profile name, then repeated Bus elements and one BusList element of
 * network buses. Code works through the interface-typed Bus and NetworkBus properties, while
 * XmlSerializer uses BusSerialized and NetworkBusSerialized over the same fields. A new instance
 * starts with an empty bus list and an empty network bus list.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
    using System.Collections.Generic;
    using Interface.Plant.Legacy;
    using Interface.Model;
    using System.Linq;

    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ControlUnit", Namespace = "", IsNullable = false)]
    [System.SerializableAttribute()]
    public class ConfigurationV3 : ILegacyConfiguration, IDataModel {
        private System.Collections.Generic.List<IConfBus> _BusList;
        private IConfListNetworkBus _NetworkBus;

        public ConfigurationV3() {
			_BusList = new List<IConfBus>();
            _NetworkBus = new Conf_ListNetworkBus();
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileHash { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AccessoryProfileName { get; set; }

        [XmlIgnore]
        public List<IConfBus> Bus {
            get {
                return _BusList;
            }
            set {
                _BusList = value;
            }
        }

        [XmlElement("Bus", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Bus[] BusSerialized {
            get {
				// Every entry must be a Conf_Bus, because Cast throws InvalidCastException on any
				// other IConfBus implementation.
				return _BusList.Cast<Conf_Bus>().ToArray();
			}
            set {
				// A null array becomes an empty list; otherwise the array is copied, so later
				// edits to Bus do not alter it.
				if (value == null) _BusList = new System.Collections.Generic.List<IConfBus>(); else _BusList = new System.Collections.Generic.List<IConfBus>(value.Cast<IConfBus>());
			}
        }

        [XmlIgnore]
        public IConfListNetworkBus NetworkBus {
            get {
                return _NetworkBus;
            }
            set {
                _NetworkBus = value;
            }
        }

        [XmlElement("BusList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_ListNetworkBus NetworkBusSerialized {
            get {
                // If NetworkBus holds another IConfListNetworkBus implementation, the as cast
                // gives null and no BusList element is written.
                return _NetworkBus as Conf_ListNetworkBus;
            }
            set {
                // A document without a BusList element never calls this setter, so the empty list
                // from the constructor stays in place.
                _NetworkBus = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsAccessoriesAlreadyEdited {
            get;
            set;
        }
    }
}
