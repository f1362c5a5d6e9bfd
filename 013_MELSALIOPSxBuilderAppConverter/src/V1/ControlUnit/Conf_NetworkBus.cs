/*
 * Describes one network bus: its type and name are attributes, and a bus master, a package list of
 * devices and an infrastructure package are child elements. Each child has an interface-typed
 * property for code and a concrete-typed twin for XmlSerializer, both backed by the same field.
 * The constructor creates a default master and an empty device list, while the infrastructure
 * package starts null. EnumType converts between the Type string and BusTypeEnum.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit {
	using Interface.Plant.Enum;
    using Interface.Plant.Legacy;
    using System;


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    public class Conf_NetworkBus : IConfNetworkBus {
        private IConfNetworkBusMaster _BusMaster;
        private IConfPackageList _DeviceList;
        private IConfPackage _InfraProfile;
        public Conf_NetworkBus() {
			_BusMaster = new Conf_NetworkBusMaster();
			_DeviceList = new Conf_PackageList();
        }

		[System.Xml.Serialization.XmlIgnore]
		public BusTypeEnum EnumType {
			get {
				BusTypeEnum outputBusTypeEnum;
				// Enum.TryParse also accepts numeric text, so a Type of "7" parses even when no
				// enum member has that value.
				if(Enum.TryParse(Type, out outputBusTypeEnum)) {
					return outputBusTypeEnum;
				}
				else {
                    // A Type that fails to parse, including null, is rewritten to Ethernet, so
                    // merely reading EnumType can change the serialized Type attribute.
                    Type = BusTypeEnum.Ethernet.ToString();
                    return BusTypeEnum.Ethernet;
                }
			}
			set {
				Type = value.ToString();
			}
		}
		
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IConfNetworkBusMaster BusMaster {
            get {
                return _BusMaster;
            }
            set {
                _BusMaster = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("BusMaster")]
		public Conf_NetworkBusMaster BusMasterSerialized {
            get {
				// A Conf_NetworkGatewayBusMaster passes this cast as a subclass. Any other
				// IConfNetworkBusMaster implementation gives null, and then no BusMaster element
				// is written.
				return _BusMaster as Conf_NetworkBusMaster;
            }
            set {
                _BusMaster = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IConfPackageList DeviceList {
            get {
                return _DeviceList;
            }
            set {
                _DeviceList = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PackageList")]
		public Conf_PackageList DeviceListSerialized {
            get {
				// Gives null for any IConfPackageList that is not a Conf_PackageList, in which
				// case the PackageList element is left out.
				return _DeviceList as Conf_PackageList;
            }
            set {
                _DeviceList = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IConfPackage InfraProfile {
            get {
                return _InfraProfile;
            }
            set {
                _InfraProfile = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Infrastructure")]
		public Conf_Package InfraProfileSerialized {
            get {
				// InfraProfile is null until it is assigned, so the Infrastructure element is
				// omitted by default.
				return _InfraProfile as Conf_Package;
            }
            set {
                _InfraProfile = value;
            }
        }
    }
}
