/*
 * Models a network bus with a type, a name, a bus master, a device package list and an optional
 * infrastructure package. Type is the stored string; EnumType reads it as a BusTypeEnum and falls
 * back to Ethernet. Each interface-typed part has a concrete-typed twin for XmlSerializer that
 * uses 'as', so a part that is not the concrete class reads as null and its element is left out on
 * save. The constructor creates a master and a package list, while InfraProfile starts null.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Conf_NetworkBus : IConfNetworkBus
    {
        private const BusTypeEnum _FACTORY_METHOD_DEFAULT_TYPE = BusTypeEnum.Ethernet;

        private IConfNetworkBusMaster _BusMaster;
        private IConfPackageList _DeviceList;
        private IConfPackage _InfraProfile;

        public Conf_NetworkBus()
        {
            _BusMaster = new Conf_NetworkBusMaster();
            _DeviceList = new Conf_PackageList();
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BusTypeEnum EnumType
        {
            get
            {
                BusTypeEnum parsedEnum;

                // This Enum.TryParse overload is case-sensitive and also accepts numeric strings,
                // so "ethernet" fails while a digit string succeeds.
                if (System.Enum.TryParse(Type, out parsedEnum))
                {
                    return parsedEnum;
                }

                // On failure the getter rewrites Type. A null or unknown Type such as "Foo"
                // becomes "Ethernet", and that value is what gets saved.
                Type = _FACTORY_METHOD_DEFAULT_TYPE.ToString();

                return _FACTORY_METHOD_DEFAULT_TYPE;
            }

            set
            {
                Type = value.ToString();
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get; set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get; set;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IConfNetworkBusMaster BusMaster
        {
            get
            {
                return _BusMaster;
            }
            set
            {
                _BusMaster = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("BusMaster")]
        public Conf_NetworkBusMaster BusMasterSerialized
        {
            get
            {
                return _BusMaster as Conf_NetworkBusMaster;
            }
            set
            {
                // Loading replaces the master created by the constructor; with no BusMaster
                // element the setter is not called and that default stays.
                _BusMaster = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IConfPackageList DeviceList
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

        [System.Xml.Serialization.XmlElementAttribute("PackageList")]
        public Conf_PackageList DeviceListSerialized
        {
            get
            {
                return _DeviceList as Conf_PackageList;
            }
            set
            {
                // As with the bus master, a missing PackageList element keeps the empty list from
                // the constructor.
                _DeviceList = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IConfPackage InfraProfile
        {
            get
            {
                return _InfraProfile;
            }
            set
            {
                _InfraProfile = value;
            }
        }

        /// <summary>
        /// Null by default, so no Infrastructure element is written until a Conf_Package is
        /// assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Infrastructure")]
        public Conf_Package InfraProfileSerialized
        {
            get
            {
                return _InfraProfile as Conf_Package;
            }
            set
            {
                _InfraProfile = value;
            }
        }
    }
}
