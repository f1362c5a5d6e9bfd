using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Module
{
    /// <summary>
    /// I/O module holding rack, power, channel and voltage details; the string constants are module
    /// types, rack kinds and property names.
    /// </summary>
    [Serializable]
    public class MXXModule : Module, IMXXModule
    {
        public const string POWER_SUPPLY_MODULE = "POWER_SUPPLY_MODULE";
        public const string CPU_MODULE = "CPU_MODULE";
        public const string CRA_MODULE = "CRA_MODULE";
        public const string EXPERT_MODULE = "EXPERT_MODULE";

        public const string DIGITAL_INPUT = "DIGITAL_INPUT";
        public const string DIGITAL_OUTPUT = "DIGITAL_OUTPUT";
        public const string ANALOG_INPUT = "ANALOG_INPUT";
        public const string ANALOG_OUTPUT = "ANALOG_OUTPUT";
        public const string INPUT_MODULE = "INPUT_MODULE";
        public const string OUTPUT_MODULE = "OUTPUT_MODULE";
        public const string MIXT_MODULE = "MIXT_MODULE";
        public const string ANALOGIC_MODULE = "ANALOGIC_MODULE";
        public const string DIGITAL_MODULE = "DIGITAL_MODULE";
        public const string RACK_EXTENDER_MODULE = "RACK_EXTENDER_MODULE";
        public const string SSI_ENCODER_MODULE = "SSI_ENCODER_MODULE";
        public const string COUNTING_MODULE = "COUNTING_MODULE";
        public const string ASI_COMMUNICATION_MODULE = "ASI_COMMUNICATION_MODULE";
        public const string ETHERNET_COMMUNICATION_MODULE = "ETHERNET_COMMUNICATION_MODULE";
        public const string ETHERNET_COMMUNICATION_SWITCH_MODULE = "ETHERNET_COMMUNICATION_SWITCH_MODULE";
        public const string MODBUS_GATEWAY_COMMUNICATION_MODULE = "MODBUS_GATEWAY_COMMUNICATION_MODULE";
        public const string MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE = "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE";
        public const string ETHERNET_FIBER_COMMUNICATION_MODULE = "ETHERNET_FIBER_COMMUNICATION_MODULE";
        public const string MOTION_MODULE = "MOTION_MODULE";
        public const string CANOPEN_COMMUNICATION_MODULE = "CANOPEN_COMMUNICATION_MODULE";
        public const string HART_ANALOGIC_MODULE = "HART_ANALOGIC_MODULE";
        public const string WIFI_ETHERNET_COMMUNICATION_MODULE = "WIFI_ETHERNET_COMMUNICATION_MODULE";
        public const string RIO_DROP_ADAPTOR_MODULE = "RIO_DROP_ADAPTOR_MODULE";
        public const string FREE_SLOT_MODULE = "FREE_SLOT_MODULE";

        /// <summary>
        /// Property names to look up, not limit values.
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

        public const string LOCAL_RACK = "Local";
        public const string REMOTE_RACK = "Remote";
        public const string MAIN_RACK = "Main";
        public const string EXTENDED_RACK = "Extended";

        public const string SUPPORTED_VOLTAGES = "SupportedVoltages";
        public const string IS_HOT_STANDBY = "IsHotStandby";
        public const string IS_REDUNDANT = "IsRedundant";

        public const string HAS_RUGGEDIZED_EQUIVALENT = "HasRuggedizedEquivalent";

        /// <summary>
        /// Gets or sets the boolean indicating whether the module can be automatically selected
        /// </summary>
        public bool SupportsAutomaticSelection { get; set; }

        public bool HasRuggedizedEquivalent { get; set; }

        public string Version { get; set; }

        // This boolean defines whether this module can be placed in an ethernet rack
        public bool IsEthernetRack { get; set; }

        // This integer holds the number of slots of the concerned rack
        public int SlotsNumber { get; set; }

        // This boolean defines whether or not this module needs another to work
        public bool RequiresEthernetRack { get; set; }
        public bool RequiresPerformanceCra { get; set; }
        public bool IsPerformanceCra { get; set; }

        // This array holds the allowed rack for this module
        public string[] AllowedRack { get; set; }

        // This array holds the allowed rack types for this module
        public string[] AllowedRackTypes { get; set; }

        // Holds the maximum 3.3V consumption on the bus for this module
        public int MaxCurrent_3_3V { get; set; }

        // Holds the maximum 24V consumption on the bus for this module
        public int MaxCurrent_24V { get; set; }

        // Holds the maximum 24V consumption on the sensor for this module
        public int MaxSensorCurrent_24V { get; set; }

        // This is the name of the connection point which will be used to plug on this module
        public string OutputConnectionPoints { get; set; }

        // This is the maximum amount of connection point on the output connection we need to plug on this module
        public string OutputConnectionPointType { get; set; }

        public string IOType { get; set; }

        public bool Isolated { get; set; }

        public bool IsHART { get; set; }

        public string LogicType { get; set; }

        public string ConnectionPointPinNumber { get; set; }

        public string MeasureType { get; set; }
        public string SupportedVoltageType { get; set; }
        public string Technology { get; set; }
        public bool IsSupporting24V { get; set; }
        public bool IsSupporting48V { get; set; }
        public bool IsSupporting110V { get; set; }
        public bool IsSupporting125V { get; set; }
        public bool IsSupporting220V { get; set; }

        public string UnityV8_10Reference { get; set; }
        public string UnityFamilyName { get; set; }
    }
}
