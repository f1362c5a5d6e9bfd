/*
 * Defines the object tree for the root ControlUnit element of the legacy control-unit XML,
 * including its network-bus part. ConfigurationV3 carries file-level attributes and two branches:
 * a list of buses, and a BusList element holding network buses. Each network bus has a bus master
 * (plain or gateway), a package list of devices and an optional infrastructure package. Every
 * collection or child object is stored once in an interface-typed field, exposed to code through
 * an XmlIgnore property and to the XML serializer through a concrete-typed Serialized property
 * that casts or converts on each access.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld
{
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;

    /// <summary>
    /// A serializer built for this type reads and writes a ControlUnit root element with no
    /// namespace.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ControlUnit", Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ConfigurationV3:ILegacyConfiguration, IDataModel
    {        
        
        /// <summary>
        /// The bus list and the network-bus container are created up front, so Bus and NetworkBus
        /// are non-null on a new object.
        /// </summary>
        public ConfigurationV3()
        {
            _BusList = new List<IConfBus>();
            _NetworkBus = new Conf_ListNetworkBus();
            
        }


        #region Serializable attributs
        /// <summary>
        /// Shared by NetworkBus and NetworkBusSerialized; only a Conf_ListNetworkBus held here gets
        /// written to XML.
        /// </summary>
        private IConfListNetworkBus _NetworkBus;
        private List<IConfBus> _BusList;

        private string fileHashField;

        private string versionField;

        private string typeField;

        private string accessoryProfileNameField;

        private bool isAccessoriesAlreadyEditedField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileHash
        {
            get
            {
                return this.fileHashField;
            }
            set
            {
                this.fileHashField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AccessoryProfileName
        {
            get
            {
                return this.accessoryProfileNameField;
            }
            set
            {
                this.accessoryProfileNameField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.Collections.Generic.List<IConfBus> Bus
        {
            get
            {
                return this._BusList;
            }
            set
            {
                this._BusList = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Bus", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Bus[] BusSerialized
        {
            get
            {
                // Every bus must be a Conf_Bus, or Cast throws InvalidCastException. Each read
                // returns a new array, so editing it doesn't change Bus.
                return this._BusList.Cast<Conf_Bus>().ToArray();
            }
            set
            {
                // Null becomes an empty list; otherwise the buses are copied into a new list.
                if (value == null)
                    this._BusList = new List<IConfBus>();
                else
                    this._BusList = new List<IConfBus>(value.Cast<IConfBus>());
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public Interface.Plant.Legacy.IConfListNetworkBus NetworkBus
        {
            get
            {
                return this._NetworkBus;
            }
            set
            {
                this._NetworkBus = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("BusList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_ListNetworkBus NetworkBusSerialized
        {
            get
            {
                // The as cast yields null when NetworkBus is null or holds another
                // IConfListNetworkBus implementation, and the serializer then writes no BusList
                // element.
                return this._NetworkBus as Conf_ListNetworkBus;
            }
            set
            {
                // Unlike the Bus setter, this stores the value as given, null included, so
                // NetworkBus can become null.
                this._NetworkBus = value;

            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsAccessoriesAlreadyEdited
        {
            get
            {
                return this.isAccessoriesAlreadyEditedField;
            }
            set
            {
                this.isAccessoriesAlreadyEditedField = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// XmlRoot lets a BusList element be serialized on its own as a document root. Inside
    /// ConfigurationV3 the element name comes from NetworkBusSerialized instead.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("BusList", Namespace="", IsNullable=false)]
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Conf_ListNetworkBus : Interface.Plant.Legacy.IConfListNetworkBus
    {
        /// <summary>
        /// Backing list for BusList and BusListSerialized; both setters keep it non-null.
        /// </summary>
        private List<IConfNetworkBus> _BusList;

        public Conf_ListNetworkBus()
        {
            _BusList = new List<IConfNetworkBus>();
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.Collections.Generic.List<IConfNetworkBus> BusList
        {
            get
            {
                return this._BusList;
            }
            set
            {
                // Null is replaced by an empty list. Any other list is stored by reference, so the
                // caller's list and this object share changes.
                if (value == null)
                    this._BusList = new List<IConfNetworkBus>();
                else
                    this._BusList = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NetworkBus")]
        public Conf_NetworkBus[] BusListSerialized
        {
            get
            {
                // Throws InvalidCastException unless every entry is a Conf_NetworkBus; each entry
                // is written as a NetworkBus element.
                return this._BusList.Cast<Conf_NetworkBus>().ToArray();
            }
            set
            {
                // Null gives an empty list; otherwise ToList copies the array into a new list.
                if (value == null)
                    this._BusList = new List<IConfNetworkBus>();
                else
                    this._BusList = value.Cast<IConfNetworkBus>().ToList();
            }
        }
    }

    /// <summary>
    /// One network bus: its Type and Name attributes plus BusMaster, PackageList and Infrastructure
    /// child elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [Serializable]
    public class Conf_NetworkBus : Interface.Plant.Legacy.IConfNetworkBus
    {
        private IConfNetworkBusMaster _BusMaster;
        private IConfPackageList _DeviceList;
        private IConfPackage _InfraProfile;
        private string typeField;
        private string nameField;

        /// <summary>
        /// BusMaster and DeviceList are created here but InfraProfile is not, so a new bus writes
        /// no Infrastructure element until one is assigned.
        /// </summary>
        public Conf_NetworkBus()
        {
            _BusMaster = new Conf_NetworkBusMaster();
            _DeviceList = new Conf_PackageList();
        }

        /// <summary>
        /// Typed view over the Type attribute; only the string in Type is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public BusTypeEnum EnumType
        {
            get
            {
                BusTypeEnum value = new BusTypeEnum();

                // Enum.TryParse here is case-sensitive and also accepts numeric strings. For
                // example, a Type of "Modbus" returns BusTypeEnum.Modbus.
                if (Enum.TryParse(this.Type, out value))
                {
                    return value;
                }
                else
                {
                    // Reading the property has a side effect: a null or unrecognized Type, such as
                    // "modbus" in lower case, is overwritten with "Ethernet", so the fallback is
                    // also written the next time the bus is serialized.
                    this.Type = BusTypeEnum.Ethernet.ToString();
                    return BusTypeEnum.Ethernet;
                }
            }

            // Stores the enum name, so BusTypeEnum.Modbus becomes "Modbus", which the getter
            // parses back.
            set { this.Type = value.ToString(); }
        }


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public Interface.Plant.Legacy.IConfNetworkBusMaster BusMaster
        {
            get
            {
                return this._BusMaster;
            }
            set
            {
                this._BusMaster = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("BusMaster")]
        public Conf_NetworkBusMaster BusMasterSerialized
        {
            get
            {
                // The as cast gives null for any master that isn't a Conf_NetworkBusMaster, and
                // then no BusMaster element is written. A Conf_NetworkGatewayBusMaster still
                // passes because it derives from that class.
                return this._BusMaster as Conf_NetworkBusMaster;
            }
            set
            {
                this._BusMaster = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public Interface.Plant.Legacy.IConfPackageList DeviceList
        {
            get
            {
                return this._DeviceList;
            }
            set
            {
                this._DeviceList = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("PackageList")]
        public Conf_PackageList DeviceListSerialized
        {
            get
            {
                // Returns null, and so omits the PackageList element, if DeviceList holds another
                // IConfPackageList implementation.
                return this._DeviceList as Conf_PackageList;
            }
            set
            {
                this._DeviceList = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public Interface.Plant.Legacy.IConfPackage InfraProfile
        {
            get
            {
                return this._InfraProfile;
            }
            set
            {
                this._InfraProfile = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("Infrastructure")]
        public Conf_Package InfraProfileSerialized
        {
            get
            {
                // Null unless InfraProfile is a Conf_Package; a null value means no Infrastructure
                // element is written.
                return this._InfraProfile as Conf_Package;
            }
            set
            {
                this._InfraProfile = value;
            }
        }
    }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [Serializable]
        public class Conf_PackageList : Interface.Plant.Legacy.IConfPackageList
        {



            /// <summary>
            /// The constructor immediately replaces this initializer's list through the DeviceList
            /// setter; either way the list is non-null after construction.
            /// </summary>
            private List<IConfPackage> _deviceList = new List<IConfPackage>();

            public Conf_PackageList()
            {
                this.DeviceList = new List<IConfPackage>();
            }

            [System.Xml.Serialization.XmlElementAttribute("Package", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public Conf_Package[] SerializedDeviceList
            {
                get
                {
                    // Each entry must be a Conf_Package; entries are written as Package elements
                    // in list order.
                    return this._deviceList.Cast<Conf_Package>().ToArray();
                }
                set
                {
					 // Null becomes an empty list; otherwise the packages are copied into a new
					 // list.
					 if (value == null)
                    this._deviceList = new List<IConfPackage>();
                else
                    this._deviceList = value.Cast<IConfPackage>().ToList();
                }
            }

            [System.Xml.Serialization.XmlIgnore()]
            public System.Collections.Generic.List<IConfPackage> DeviceList
            {
                get
                {
                    return this._deviceList;
                }
                set
                {
                    // Null is swapped for an empty list; a non-null list is kept by reference, not
                    // copied.
                    if (value == null)
                    this._deviceList = new List<IConfPackage>();
                else
                    this._deviceList = value;

                }
            }
        }

    /// <summary>
    /// XmlInclude lets the serializer accept a Conf_NetworkGatewayBusMaster wherever this type is
    /// declared, such as BusMasterSerialized. It writes the object with an xsi:type marker and
    /// restores the subclass on read.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Conf_NetworkGatewayBusMaster))]
    [Serializable]
    public class Conf_NetworkBusMaster : Interface.Plant.Legacy.IConfNetworkBusMaster
    {
        /// <summary>
        /// The XML serializer needs a true parameterless constructor, and a constructor whose only
        /// parameter is optional doesn't count, so this one forwards to it.
        /// </summary>
        public Conf_NetworkBusMaster():this(true)
        {
        }

        public Conf_NetworkBusMaster(bool addToDico = true)
        {
            
        }

        #region Serializable attributs

        private string busField;

        private string dropField;

        private string rackField;

        private string posField;

        private string moduleReferenceField;

        private string areaNameField;

        private BusTypeEnum busType;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Bus
        {
            get
            {
                return this.busField;
            }
            set
            {
                this.busField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Drop
        {
            get
            {
                return this.dropField;
            }
            set
            {
                this.dropField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Rack
        {
            get
            {
                return this.rackField;
            }
            set
            {
                this.rackField = value;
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
        public string ModuleReference
        {
            get
            {
                return this.moduleReferenceField;
            }
            set
            {
                this.moduleReferenceField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AreaName
        {
            get
            {
                return this.areaNameField;
            }
            set
            {
                this.areaNameField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
		public string DisplayAreaName
        {
            // Returns the plain AreaName here; the gateway subclass hides this with a tagged form.
            get { return this.AreaName; }

        }

        [System.Xml.Serialization.XmlIgnore()]
        public string ModuleLocation
        {

            get
            {
                // Joins AreaName and ModuleReference with a dot, and only a null AreaName drops
                // the dot. For example, "A1" and "M2" give "A1.M2", while null and "M2" give "M2".
                return string.Format("{0}{1}{2}", AreaName, AreaName != null ? "." : null, ModuleReference);
            }

        }

        [System.Xml.Serialization.XmlIgnore()]
        public string DisplayModuleName
        {
            get
            {
                // A Pos that doesn't parse as an integer leaves posNum at 0, so position 1 is
                // shown.
                int posNum;
                Int32.TryParse(this.Pos, out posNum);
                // Builds a dotted path of area, bus, drop, rack, one-based position and module
                // reference, adding a dot only after non-empty parts. For example, area "A", bus
                // "2", empty drop, rack "3", Pos "4" and reference "M" give "A.2.3.5.M".
                return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}",
                    this.AreaName,
                    !string.IsNullOrEmpty(this.AreaName) ? "." : string.Empty,
                    this.Bus,
                    !string.IsNullOrEmpty(this.Bus) ? "." : string.Empty,
                    this.Drop,
                    !string.IsNullOrEmpty(this.Drop) ? "." : string.Empty,
                    this.Rack,
                    !string.IsNullOrEmpty(this.Rack) ? "." : string.Empty,
                    posNum + 1,
                    !string.IsNullOrEmpty(this.Pos) ? "." : string.Empty,
                    !string.IsNullOrEmpty(this.ModuleReference) ? this.ModuleReference : string.Empty
                    );
            }
            // Assignments are discarded; the value is always computed from the other fields.
            set
            {
                //DO nothing
            }

        }

        /// <summary>
        /// With no Xml attribute, this public read-write property is written as a BusType child
        /// element rather than an attribute. The base class leaves it at the enum's default, and
        /// the gateway subclass sets Modbus.
        /// </summary>
        public BusTypeEnum BusType
        {
            get
            {
                return this.busType;
            }
            set
            {
                this.busType = value;
            }
        }
        #endregion




    }

    [Serializable]
    public class Conf_NetworkGatewayBusMaster : Conf_NetworkBusMaster, Interface.Plant.Legacy.IConfNetworkGatewayBusMaster
    {
        private string busNameField;

        public Conf_NetworkGatewayBusMaster():this(true)
        {
        }

        /// <summary>
        /// Calls the base constructor and then sets BusType to Modbus. A gateway master read from
        /// XML therefore starts as Modbus and changes only if a BusType element says otherwise.
        /// </summary>
        public Conf_NetworkGatewayBusMaster(bool addToDico = true)
            : base(addToDico)
        {
            BusType = BusTypeEnum.Modbus;
        }

        #region Serializable attributs

        /// <summary>
        /// Hides the base property rather than overriding it, so a call through a
        /// Conf_NetworkBusMaster-typed reference still gets the plain AreaName. Here, an AreaName
        /// of "A1" gives "A1:Gateway".
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
		public new string DisplayAreaName
        {
            get { return string.Concat(this.AreaName, ":", "Gateway"); }

        }

        /// <summary>
        /// Written as a BusName attribute only on gateway masters, alongside the inherited
        /// attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BusName
        {
            get
            {
                return this.busNameField;
            }
            set
            {
                this.busNameField = value;
            }
        }
        #endregion
    }
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class Conf_Package : Interface.Plant.Legacy.IConfPackage
    {

        /// <summary>
        /// ProfileName starts empty and Quantity at 1. The serializer runs this constructor first,
        /// so a Package element missing either attribute keeps these defaults.
        /// </summary>
        public Conf_Package()
        {
            ProfileName = "";
            Quantity = 1;
        }

        private string profileNameField;

        private int quantityField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProfileName
        {
            get
            {
                return profileNameField;
            }
            set
            {
                profileNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Quantity
        {
            get
            {
                return quantityField;
            }
            set
            {
                quantityField = value;
            }
        }
    }
}
