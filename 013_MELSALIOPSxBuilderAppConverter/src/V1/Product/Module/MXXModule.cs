/*
 * Holds the catalogue data of one module kind on top of the inherited Module members, as named
 * string constants plus plain read/write properties that satisfy IMXXModule. None of the accessors
 * validate, convert or cross-check anything: each getter returns its private field and each setter
 * overwrites it, so the object is only as consistent as whoever fills it. Unset members keep the
 * field defaults: false for flags, 0 for numbers and null for strings and arrays. Because the
 * class is marked [Serializable], any new field added here becomes part of its runtime-serialized
 * state.
 */
using System;
using System.Xml.Serialization;
using log4net;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Module
{
    [Serializable]
    public class MXXModule : Module, IMXXModule
    {
        /// <summary>
        /// Module category codes, each spelled exactly like its constant name. Because these are
        /// const, their values are copied into every compiled caller, so changing one means
        /// rebuilding any assembly that uses it, not just this one.
        /// </summary>
        public const string POWER_SUPPLY_MODULE = "POWER_SUPPLY_MODULE";
        public const string CPU_MODULE = "CPU_MODULE";
        public const string CRA_MODULE = "CRA_MODULE";
        public const string EXPERT_MODULE = "EXPERT_MODULE";
        public const string DIGITAL_INPUT = "DIGITAL_INPUT";
        public const string DIGITAL_OUTPUT = "DIGITAL_OUTPUT";
        public const string ANALOG_INPUT = "ANALOG_INPUT";
        public const string ANALOG_OUTPUT = "ANALOG_OUTPUT";
        public const string ANALOGIC_MODULE = "ANALOGIC_MODULE";
        public const string DIGITAL_MODULE = "DIGITAL_MODULE";
        public const string RACK_EXTENDER_MODULE = "RACK_EXTENDER_MODULE";
        public const string SSI_ENCODER_MODULE = "SSI_ENCODER_MODULE";
        public const string COUNTING_MODULE = "COUNTING_MODULE";
        public const string ASI_COMMUNICATION_MODULE = "ASI_COMMUNICATION_MODULE";
        public const string ETHERNET_COMMUNICATION_MODULE = "ETHERNET_COMMUNICATION_MODULE";
        public const string MODBUS_GATEWAY_COMMUNICATION_MODULE = "MODBUS_GATEWAY_COMMUNICATION_MODULE";
        public const string MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE = "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE";
        public const string ETHERNET_FIBER_COMMUNICATION_MODULE = "ETHERNET_FIBER_COMMUNICATION_MODULE";
        public const string MOTION_MODULE = "MOTION_MODULE";
        public const string CANOPEN_COMMUNICATION_MODULE = "CANOPEN_COMMUNICATION_MODULE";
        public const string WIFI_ETHERNET_COMMUNICATION_MODULE = "WIFI_ETHERNET_COMMUNICATION_MODULE";
        public const string RIO_DROP_ADAPTOR_MODULE = "RIO_DROP_ADAPTOR_MODULE";
        public const string FREE_SLOT_MODULE = "FREE_SLOT_MODULE";

        /// <summary>
        /// Key names, unlike the category codes above, are spelled differently from their
        /// constants. For example, MAX_ASI_MODULES holds "MaxInRackASIModules" and
        /// MAX_RACK_ENTENSIONS holds "MaxRackExtensions", so trace a key by its string value rather
        /// than by the constant name.
        /// </summary>
        public const string MAX_RACK_ENTENSIONS = "MaxRackExtensions";
        public const string MAX_REMOTE_DROP = "MaxRemoteDrop";
        public const string MAX_DIGITAL_IO = "MaxDigitalIO";
        public const string MAX_ANALOGIC_IO = "MaxAnalogicIO";
        public const string MAX_ETHERNET_MODULES = "MaxEthernetModules";
        public const string MAX_ASI_MODULES = "MaxInRackASIModules";
        public const string MAX_SERIAL_MODULES = "MaxSerialModules";
        public const string MAX_COUNTING_MODULES = "MaxCountingModules";
        public const string MAX_TIME_STAMPING_MODULES = "MaxTimeStampingModules";
        public const string MAX_RTU_MODULES = "MaxRTUModules";
        public const string MAX_HART_MODULES = "MaxHartModules";
        public const string MAX_WEIGTHING_MODULES = "MaxWeightingModules";
        /// <summary>
        /// Rack words are held as short mixed-case strings such as "Local" and "Extended". Nothing
        /// in this class stores them or checks them against AllowedRack or AllowedRackTypes.
        /// </summary>
        public const string LOCAL_RACK = "Local";
        public const string REMOTE_RACK = "Remote";
        public const string MAIN_RACK = "Main";
        public const string EXTENDED_RACK = "Extended";
        /// <summary>
        /// This is a key string only. The voltage flags further down are separate booleans and are
        /// not derived from, or kept in step with, this key or SupportedVoltageType.
        /// </summary>
        public const string SUPPORTED_VOLTAGES = "SupportedVoltages";
    
        
        #region IMXXModule Members
    
        /// <summary>
        /// Each IMXXModule member below follows the same pattern of a private field behind a public
        /// get/set pair. Adding a member therefore means adding a field and an accessor pair in the
        /// same style.
        /// </summary>
        private bool supportsAutomaticSelection;
        public bool SupportsAutomaticSelection
        {
            get { return supportsAutomaticSelection; }
            set { supportsAutomaticSelection = value; }
        }
    
        private bool hasRuggedizedEquivalent;
        public bool HasRuggedizedEquivalent
        {
            get { return hasRuggedizedEquivalent; }
            set { hasRuggedizedEquivalent = value; }
        }
    
        private string version;
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
    
        private bool isEthernetRack;
        public bool IsEthernetRack
        {
            get { return isEthernetRack; }
            set { isEthernetRack = value; }
        }
    
        /// <summary>
        /// There is no range check: the default 0 and negative counts are stored as given, so any
        /// code that sizes a rack from this value must handle them itself.
        /// </summary>
        private int slotsNumber;
        public int SlotsNumber
        {
            get { return slotsNumber; }
            set { slotsNumber = value; }
        }

        private bool requiresEthernetRack;
        public bool RequiresEthernetRack
        {
            get { return requiresEthernetRack; }
            set { requiresEthernetRack = value; }
        }

        private bool requiresPerformanceCra;
        public bool RequiresPerformanceCra
        {
            get { return requiresPerformanceCra; }
            set { requiresPerformanceCra = value; }
        }

        private bool isPerformanceCra;
        public bool IsPerformanceCra
        {
            get { return isPerformanceCra; }
            set { isPerformanceCra = value; }
        }

        /// <summary>
        /// The getter hands out the stored array itself, not a copy, so a caller that changes an
        /// element changes this module's data. Null is the default and is returned as is when
        /// nothing was assigned.
        /// </summary>
        private string[] allowedRack;
        public string[] AllowedRack
        {
            get { return allowedRack; }
            set { allowedRack = value; }
        }
    
        private string[] allowedRackTypes;
        public string[] AllowedRackTypes
        {
            get { return allowedRackTypes; }
            set { allowedRackTypes = value; }
        }
    
        /// <summary>
        /// The three current limits are ints that default to 0, and this class does not distinguish
        /// 0 from a limit that was never filled in.
        /// </summary>
        private int maxCurrent_3_3V;
        public int MaxCurrent_3_3V
        {
            get { return maxCurrent_3_3V; }
            set { maxCurrent_3_3V = value; }
        }
    
        private int maxCurrent_24V;
        public int MaxCurrent_24V
        {
            get { return maxCurrent_24V; }
            set { maxCurrent_24V = value; }
        }
    
        private int maxSensorCurrent_24V;
        public int MaxSensorCurrent_24V
        {
            get { return maxSensorCurrent_24V; }
            set { maxSensorCurrent_24V = value; }
        }
    
        private string outputConnectionPoints;
        public string OutputConnectionPoints
        {
            get { return outputConnectionPoints; }
            set { outputConnectionPoints = value; }
        }
    
        private string outputConnectionPointType;
        public string OutputConnectionPointType
        {
            get { return outputConnectionPointType; }
            set { outputConnectionPointType = value; }
        }
    
        /// <summary>
        /// IOType and the other string descriptors are free text with no list of allowed values
        /// here, and they stay null until assigned.
        /// </summary>
        private string iOType;
        public string IOType
        {
            get { return iOType; }
            set { iOType = value; }
        }
    
        private bool isolated;
        public bool Isolated
        {
            get { return isolated; }
            set { isolated = value; }
        }
    
        private bool isHART;
        public bool IsHART
        {
            get { return isHART; }
            set { isHART = value; }
        }
    
        private string logicType;
        public string LogicType
        {
            get { return logicType; }
            set { logicType = value; }
        }
    
        private string connectionPointPinNumber;
        public string ConnectionPointPinNumber
        {
            get { return connectionPointPinNumber; }
            set { connectionPointPinNumber = value; }
        }
    
        private string measureType;
        public string MeasureType
        {
            get { return measureType; }
            set { measureType = value; }
        }
    
        private string supportedVoltageType;
        public string SupportedVoltageType
        {
            get { return supportedVoltageType; }
            set { supportedVoltageType = value; }
        }
    
    
        private string technology;
        public string Technology
        {
            get { return technology; }
            set { technology = value; }
        }
    
         /// <summary>
         /// These five voltage flags are independent: setting one never clears another, so a module
         /// can report several voltages or none. All start false.
         /// </summary>
         private bool isSupporting24V;
         public bool IsSupporting24V
         {
             get { return isSupporting24V; }
             set { isSupporting24V = value; }
         }
             
         private bool isSupporting48V;
         public bool IsSupporting48V
         {
             get { return isSupporting48V; }
             set { isSupporting48V = value; }
         }
             
         private bool isSupporting110V;
         public bool IsSupporting110V
         {
             get { return isSupporting110V; }
             set { isSupporting110V = value; }
         }
             
         private bool isSupporting125V;
         public bool IsSupporting125V
         {
             get { return isSupporting125V; }
             set { isSupporting125V = value; }
         }

         private bool isSupporting220V;
         public bool IsSupporting220V
         {
             get { return isSupporting220V; }
             set { isSupporting220V = value; }
         }
    

        /// <summary>
        /// Stored as given and null until set; the class attaches no format to this reference or to
        /// UnityFamilyName.
        /// </summary>
        private string unityV8_10Reference;
        public string UnityV8_10Reference
        {
            get { return unityV8_10Reference; }
            set { unityV8_10Reference = value; }
        }


        private string unityFamilyName;
        public string UnityFamilyName
        {
            get { return unityFamilyName; }
            set { unityFamilyName = value; }
        }
        #endregion
    }
}
