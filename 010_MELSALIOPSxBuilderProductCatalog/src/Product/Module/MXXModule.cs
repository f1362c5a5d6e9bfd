using System;
using System.Xml.Serialization;
#region Using directives
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Module
{
    /// <summary>
    /// Controller module with rack, current, voltage and I/O properties; the constants are type and
    /// property names used in catalogue data.
    /// </summary>
    [Serializable]
    public class MXXModule : Module, IMXXModule
    {
        #region Constants
        //Module Type
        public const string POWER_SUPPLY_MODULE = "POWER_SUPPLY_MODULE";
        /// <summary>
        /// Module type values.
        /// </summary>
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

        // Property usages
        public const string MAX_RACK_ENTENSIONS = "MaxRackExtensions";
        /// <summary>
        /// Property-usage names for rack and module limits.
        /// </summary>
        public const string MAX_REMOTE_DROP = "MaxRemoteDrop";
        public const string MAX_DIGITAL_IO = "MaxDigitalIO";
        public const string MAX_ANALOGIC_IO = "MaxAnalogicIO";
        public const string MAX_ETHERNET_MODULES = "MaxEthernetModules";
        public const string MAX_EXPERT_CHANNELS = "MaxExpertChannels";
        public const string MAX_EXPERT_CHANNELS_REMOTE = "MaxExpertChannelsRemote";
        public const string MAX_EXPERT_CHANNELS_GLOBAL = "MaxExpertChannelsGlobal";
        public const string MAX_ASI_MODULES = "MaxInRackASIModules";
        public const string MAX_SERIAL_MODULES = "MaxSerialModules";
        public const string MAX_COUNTING_MODULES = "MaxCountingModules";
        public const string MAX_TIME_STAMPING_MODULES = "MaxTimeStampingModules";
        public const string MAX_RTU_MODULES = "MaxRTUModules";
        public const string MAX_HART_MODULES = "MaxHartModules";
        public const string MAX_WEIGTHING_MODULES = "MaxWeightingModules";

        // Inhibition requirement
        public const string LOCAL_RACK = "Local";
        /// <summary>
        /// Rack placement names used for inhibition checks.
        /// </summary>
        public const string REMOTE_RACK = "Remote";

        public const string MAIN_RACK = "Main";
        public const string EXTENDED_RACK = "Extended";

        // Others
        public const string SUPPORTED_VOLTAGES = "SupportedVoltages";
        /// <summary>
        /// Other property names; the last constant is a product reference preferred for rack
        /// extension.
        /// </summary>
        public const string IS_HOT_STANDBY = "IsHotStandby";
        public const string IS_EXPERT = "IsExpert";
        public const string IS_REDUNDANT = "IsRedundant";
        public const string HAS_RUGGEDIZED_EQUIVALENT = "HasRuggedizedEquivalent";
        public const string RACK_EXTENDER_PREFERRED_REFERENCE = "BMXXBE2005";

        #endregion
        #region Properties

        public bool SupportsAutomaticSelection { get; set; }

        public bool HasRuggedizedEquivalent { get; set; }

        /// <summary>
        /// Gets or sets the module version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version { get; set; }

        public bool IsEthernetRack { get; set; }

        /// <summary>
        /// Gets or sets the number of slots of a rack
        /// </summary>
        /// <value>
        /// Slot number
        /// </value>
        public int SlotsNumber { get; set; }

        public bool RequiresEthernetRack { get; set; }

        public bool RequiresPerformanceCra { get; set; }

        public bool IsPerformanceCra { get; set; }

        /// <summary>
        /// Gets or sets the allowed rack.
        /// </summary>
        /// <value>
        /// The allowed rack.
        /// </value>
        public string[] AllowedRack { get; set; }

        /// <summary>
        /// Gets or sets the allowed rack type.
        /// </summary>
        /// <value>
        /// The allowed rack type.
        /// </value>
        public string[] AllowedRackTypes { get; set; }

        /// <summary>
        /// Gets or sets the Max current in 3.3V.
        /// </summary>
        /// <value>
        /// The Max current in 3.3V.
        /// </value>
        public int MaxCurrent_3_3V { get; set; }

        /// <summary>
        /// Gets or sets the Max current in 24V.
        /// </summary>
        /// <value>
        /// The Max current in 24V.
        /// </value>
        public int MaxCurrent_24V { get; set; }

        /// <summary>
        /// Gets or sets the Max sensor current in 24V.
        /// </summary>
        /// <value>
        /// The Max sensor current in 24V.
        /// </value>
        public int MaxSensorCurrent_24V { get; set; }

        /// <summary>
        /// Number of output connection point
        /// </summary>
        public string OutputConnectionPoints { get; set; }

        /// <summary>
        /// Output connection point type.
        /// </summary>
        public string OutputConnectionPointType { get; set; }

        public string IOType { get; set; }

        public bool Isolated { get; set; }

        public bool IsHART { get; set; }

        /// <summary>
        /// Gets or sets the output connection point logic type.
        /// </summary>
        /// <value>
        /// The logic type.
        /// </value>
        public string LogicType { get; set; }

        /// <summary>
        /// Gets or sets the connection point pin number.
        /// </summary>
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

        /// <summary>
        /// Gets the product that replaces this product.
        /// Null if none.
        /// </summary>
        /// <value>
        /// The product that replaces this product.
        /// </value>
        [XmlIgnore]
        public override Common.Interface.Product.IProduct ReplacementProduct
        {
            // Like Product.ReplacementProduct, but resolves the reference as an IMXXModule in the
            // PAC catalogue; a null result is not cached.
            get
            {
                if (string.IsNullOrEmpty(this.ReplacedWith))
                {
                    return null;
                }

                if (this._replacementProduct != null)
                {
                    return this._replacementProduct;
                }


                // Assumes a PAC catalogue is loaded; a null catalogue would throw on the next
                // line.
                var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

                return this._replacementProduct = catalog.GetProductFromReference<IMXXModule>(this.ReplacedWith);
            }
        }
        #endregion
    }
}
