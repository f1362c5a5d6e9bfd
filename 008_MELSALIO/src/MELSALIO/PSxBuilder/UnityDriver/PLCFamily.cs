/*
 * Maps device-catalogue XML onto objects for XmlSerializer. A root element holds named DeviceList
 * groups, each group is a flat run of Device elements, and each Device carries its data as
 * attributes plus a flat run of AlternativeRef children. Every int or bool attribute of Device
 * keeps its value in a private string field, and the public typed property is what the serializer
 * reads and writes. The getter parses the stored text, so a Device whose attribute was never set
 * reports 0 or false. The remaining attributes stay raw strings for callers to interpret.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.UnityDriver
{

    /// <summary>
    /// The root element is named PLCFamily and has no namespace. Each property maps to a child
    /// element with the same name whose content is read as a DeviceList. A child element missing
    /// from the XML leaves its property null, so every group must be null-checked before its List
    /// is used.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class PLCFamily
    {

        /// <summary>
        /// XmlElement with no name takes the property name, so this reads a PLCAllowed element;
        /// renaming the property changes the expected XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        public DeviceList PLCAllowed { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList DeviceFamilyNotAllowed { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList DeviceNotAllowed { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Consumption { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList CRA { get; set; }

        /// <summary>
        /// PLC through Expert have the same element names and type as the six lists of M580, so one
        /// DeviceList-based routine can walk either root.
        /// </summary>
        [System.Xml.Serialization.XmlElement()]
        public DeviceList PLC { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Rack { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Supply { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Analog { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Discrete { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Expert { get; set; }
    }

    /// <summary>
    /// This is a separate root type whose element is named M580 and which carries only the six
    /// category lists. XmlSerializer checks the root element name, so a document rooted at
    /// PLCFamily fails to load as M580 and the reverse.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class M580
    {

        [System.Xml.Serialization.XmlElement()]
        public DeviceList PLC { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Rack { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Supply { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Analog { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Discrete { get; set; }

        [System.Xml.Serialization.XmlElement()]
        public DeviceList Expert { get; set; }
    }

    /// <summary>
    /// Holds the repeated Device children of one group element; the group element itself carries no
    /// attributes here.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class DeviceList
    {

        /// <summary>
        /// XmlElement on a list flattens it. Each Device child directly under the group element
        /// becomes one entry, with no extra wrapping element between them.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Device")]
        public System.Collections.Generic.List<Device> List { get; set; }
    }

    /// <summary>
    /// One catalogue entry. PartNumber, Version and Family identify it, and the other attributes
    /// give capacities, I/O kind, supply voltages, power figures and rack placement.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class Device
    {

        /// <summary>
        /// Raw text behind the typed properties below. XmlSerializer only handles public members,
        /// so these fields are never written themselves. They stay null until the matching setter
        /// runs, which is why the getters fall back to 0 or false.
        /// </summary>
        private string _NbMaxRackExtenstionField;

        private string _NbMaxRIODIODropField;

        private string _slotNumberField;

        private string negativeLogicField;

        private string positiveLogicField;

        private string relayField;

        private string triacsField;

        private string ethernetCapableField;

        private string unityLRestrictedField;

        private string ethernetFamilyField;

        private string totalPowerField;

        private string vacField;

        private string v110Field;

        private string v125Field;

        private string v220Field;

        private string v24Field;

        private string v48Field;

        private string channelsField;

        private string measureVoltageField;

        private string measureCurrentField;

        private string hasThermocoupleField;

        private string isIsolatedField;

        private string isHartField;

        private string Vcc24Field;

        private string power3300Field;

        private string power24000Field;

        private string power24000VField;

        private string power3300ExtField;

        private string power24000ExtField;

        /// <summary>
        /// Repeated AlternativeRef children directly under Device fill this list; there is no
        /// wrapping element, unlike the AlternativeRefList type.
        /// </summary>
        [System.Xml.Serialization.XmlElement("AlternativeRef")]
        public System.Collections.Generic.List<AlternativeRef> ListOfAlternativeRef { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string PartNumber { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Version { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Family { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string FamilyUserName { get; set; }

        /// <summary>
        /// On reading, XmlSerializer converts the attribute text to int itself before calling the
        /// setter, so malformed text fails during deserialization. The getter's TryParse only
        /// covers a field that was never set. DefaultValue(0) makes the serializer omit the
        /// attribute when the value is 0, so 0 and an absent attribute are written the same way.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int NbMaxRackExtension
        {
            get
            {
                int myvalue = 0;
                // TryParse leaves myvalue at 0 when the field is null, and its bool result is
                // ignored. For example, a missing attribute gives 0, while setting 12 stores "12"
                // and reads back 12.
                int.TryParse(this._NbMaxRackExtenstionField, out myvalue);
                return myvalue;
            }

            // The setter writes ToString text that the getter parses back with the same culture,
            // so any int set here reads back unchanged.
            set { this._NbMaxRackExtenstionField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int NbMaxRIODIODrop
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this._NbMaxRIODIODropField, out myvalue);
                return myvalue;
            }

            set { this._NbMaxRIODIODropField = value.ToString(); }
        }

        /// <summary>
        /// Unlike the counts above, these limits are kept as strings with no parsing or default. An
        /// omitted attribute reads as null, and any text reaches callers as it is.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string NbMaxDiscreteIO { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string NbMaxAnalogIO { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string NbMaxModuleEthernet { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string NbMaxModuleDistantIO { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Designation { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string SizerDesignation { get; set; }

        /// <summary>
        /// The attribute name is SlotsNumber, taken from the property. A Device without it reports
        /// 0, which cannot be told apart from an explicit 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int SlotsNumber
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this._slotNumberField, out myvalue);
                return myvalue;
            }

            set { this._slotNumberField = value.ToString(); }
        }

        /// <summary>
        /// The setter stores "True" or "False". bool.TryParse ignores case, so those read back
        /// correctly, while a null field gives false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool NegativeLogic
        {
            get
            {
                // No initializer is needed because TryParse always assigns the out value, false on
                // failure.
                bool myvalue;
                bool.TryParse(this.negativeLogicField, out myvalue);
                return myvalue;
            }

            set { this.negativeLogicField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool PositiveLogic
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.positiveLogicField, out myvalue);
                return myvalue;
            }

            set { this.positiveLogicField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool Relay
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.relayField, out myvalue);
                return myvalue;
            }

            set { this.relayField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool Triacs
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.triacsField, out myvalue);
                return myvalue;
            }

            set { this.triacsField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool EthernetCapable
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.ethernetCapableField, out myvalue);
                return myvalue;
            }

            set { this.ethernetCapableField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool UnityLRestricted
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.unityLRestrictedField, out myvalue);
                return myvalue;
            }

            set { this.unityLRestrictedField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool EthernetFamily
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.ethernetFamilyField, out myvalue);
                return myvalue;
            }

            set { this.ethernetFamilyField = value.ToString(); }
        }

        /// <summary>
        /// This uses the same parse-or-zero pattern as the counts. No range check applies, so a
        /// negative value is kept as it is.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int TotalPower
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this.totalPowerField, out myvalue);
                return myvalue;
            }

            set { this.totalPowerField = value.ToString(); }
        }

        /// <summary>
        /// The voltage flags are independent booleans, so one Device can report several supply
        /// voltages as true at once.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool Vac
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.vacField, out myvalue);
                return myvalue;
            }

            set { this.vacField = value.ToString(); }
        }

        /// <summary>
        /// The attribute names keep the underscore exactly as in the property names V_110, V_125,
        /// V_220, V_24, V_48 and Vcc_24.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool V_110
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.v110Field, out myvalue);
                return myvalue;
            }

            set { this.v110Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool V_125
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.v125Field, out myvalue);
                return myvalue;
            }

            set { this.v125Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool V_220
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.v220Field, out myvalue);
                return myvalue;
            }

            set { this.v220Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool V_24
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.v24Field, out myvalue);
                return myvalue;
            }

            set { this.v24Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool V_48
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.v48Field, out myvalue);
                return myvalue;
            }

            set { this.v48Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int Channels
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this.channelsField, out myvalue);
                return myvalue;
            }

            set { this.channelsField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool MeasureVoltage
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.measureVoltageField, out myvalue);
                return myvalue;
            }

            set { this.measureVoltageField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool MeasureCurrent
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.measureCurrentField, out myvalue);
                return myvalue;
            }

            set { this.measureCurrentField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool HasThermocouple
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.hasThermocoupleField, out myvalue);
                return myvalue;
            }

            set { this.hasThermocoupleField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsIsolated
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.isIsolatedField, out myvalue);
                return myvalue;
            }

            set { this.isIsolatedField = value.ToString(); }
        }

        /// <summary>
        /// The XML attribute is named HartDevice after the property, while the backing field has
        /// another name. Only renaming the property changes the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool HartDevice
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.isHartField, out myvalue);
                return myvalue;
            }

            set { this.isHartField = value.ToString(); }
        }


        /// <summary>
        /// This is a plain string with no DefaultValue, so it is written whenever it is non-null
        /// and read back verbatim.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string V_Exception { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool Vcc_24
        {
            get
            {
                bool myvalue;
                bool.TryParse(this.Vcc24Field, out myvalue);
                return myvalue;
            }

            set { this.Vcc24Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string NeedTerminalBlockForVac { get; set; }

        /// <summary>
        /// All power figures use the parse-or-zero pattern, so a device that omits one of them
        /// reads as 0 for that figure.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int Power3300
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this.power3300Field, out myvalue);
                return myvalue;
            }

            set { this.power3300Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int Power24000
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this.power24000Field, out myvalue);
                return myvalue;
            }

            set { this.power24000Field = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int Power24000V
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this.power24000VField, out myvalue);
                return myvalue;
            }

            set { this.power24000VField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int Power3300Extender
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this.power3300ExtField, out myvalue);
                return myvalue;
            }

            set { this.power3300ExtField = value.ToString(); }
        }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(0)]
        public int Power24000Extender
        {
            get
            {
                int myvalue = 0;
                int.TryParse(this.power24000ExtField, out myvalue);
                return myvalue;
            }

            set { this.power24000ExtField = value.ToString(); }
        }

        /// <summary>
        /// The compatibility bounds are kept as strings with no parsing here. Any comparison
        /// between versions is left to the caller.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string CPUCompatibilityMin { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string CPUCompatibilityMax { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string CPUCompatibility { get; set; }

        /// <summary>
        /// On Device these two placement attributes are strings, whereas AlternativeRef declares
        /// attributes of the same names as bool. Code reading both must handle the two types
        /// separately.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string IsDeviceAllowedOnLocalRack { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string IsDeviceAllowedOnRemoteRack { get; set; }

    }

    /// <summary>
    /// A standalone wrapper for a run of AlternativeRef elements, using the same flattening rule as
    /// DeviceList.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class AlternativeRefList
    {

        [System.Xml.Serialization.XmlElement("AlternativeRef")]
        public System.Collections.Generic.List<AlternativeRef> List { get; set; }
    }

    /// <summary>
    /// An alternative reference for a Device, described entirely by attributes, including its own
    /// CPU compatibility bounds and rack-placement flags.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    public class AlternativeRef
    {

        [System.Xml.Serialization.XmlAttribute()]
        public string PartNumber { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string Version { get; set; }


        [System.Xml.Serialization.XmlAttribute()]
        public string UnityVersion { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string CPUCompatibilityMin { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public string CPUCompatibilityMax { get; set; }

        /// <summary>
        /// This is a plain auto-property, so XmlSerializer parses the attribute itself. It accepts
        /// true, false, 1 or 0 and throws during deserialization on other text such as "True",
        /// unlike the string-backed flags on Device. DefaultValue(false) omits the attribute on
        /// write when its value is false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsDeviceAllowedOnLocalRack { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsDeviceAllowedOnRemoteRack { get; set; }

    }
}
