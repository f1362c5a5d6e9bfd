using System;
using Ancestry.Daisy.Program;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Module
{
    /// <summary>
    /// Serializable so a module can be copied or persisted with the rest of the catalogue data;
    /// every member added here must itself be serializable or that step fails.
    /// </summary>
    [System.Serializable]
    public class STBModule : Module, ISTBModule
    {
        /// <summary>
        /// Module kind identifiers matched by string value, so renaming the text of any constant
        /// breaks matching against catalogue data that already holds the old text.
        /// </summary>
        public const string EXTENSION_KIT_BEGINING_OF_SEGMENT = "KIT_EXTENSION_BOS";
        public const string EXTENSION_KIT_END_OF_SEGMENT = "KIT_EXTENSION_EOS";
        public const string POWER_SUPPLY_PDM = "POWER_SUPPLY_PDM";
        public const string KIT_AUX_POWER_SUPPLY = "KIT_AUX_POWER_SUPPLY";
        public const string COMMUNICATION_MODULE = "NIM_INTERFACE_RESEAU";
        public const string EXPERT_MODULE = "EXPERT_MODULE";
        public const string HART_EXPERT_MODULE = "HART_EXPERT_MODULE";
        public const string KIT_EXTENSION_CANOPEN = "KIT_EXTENSION_CANOPEN";
        public const string DIGITAL_INPUT = "DIGITAL_INPUT";
        public const string DIGITAL_OUTPUT = "DIGITAL_OUTPUT";
        public const string ANALOG_INPUT = "ANALOG_INPUT";
        public const string ANALOG_OUTPUT = "ANALOG_OUTPUT";
        public const string MODULE_KIND = "Kind";
        /// <summary>
        /// Upper bound on CANopen modules; the value is fixed here, not read from the catalogue.
        /// </summary>
        public const int MAX_CANOPEN_MODULE_NUMBER = 12;
        
        #region ISTBModule Members

        /// <summary>
        /// These properties map directly to ISTBModule members, so removing or renaming one breaks
        /// the interface contract.
        /// </summary>
        public bool SupportsAutomaticSelection { get; set; }
        public string Version { get; set; }
        public string Packaging { get; set; }
        public float Length { get; set; }
        /// <summary>
        /// 5 VDC - TBXDMZ64DT consumption in output (mA)
        /// </summary>
        public int Alim5Vcc
        {
            // Alim5Vcc has no storage of its own: reading or writing it reads or writes the
            // inherited PowerConsumption, so the two always hold the same number.
            get
            {
                return PowerConsumption;
            }
            set
            {

                PowerConsumption=value;
            }
        }
        

        /// <summary>
        /// Consumption figures are separate from Alim5Vcc, so setting one does not change the
        /// others.
        /// </summary>
        public int ConsumptionInput { get; set; }

        public int ConsumptionOutput { get; set; }

        

        /// <summary>
        /// Define the maximum peripherals number per segment
        /// </summary>
        public string MaxPeriphNumberPerSegment { get; set; }

        /// <summary>
        /// Define the channel type
        /// </summary>
        public string ChannelType { get; set; }
        
        /// <summary>
        /// Define kind, some IO module will return different
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Terminal Block Screw.
        /// </summary>
        public bool IsTerminalBlockScrew { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Terminal Block Spring.
        /// </summary>
        public bool IsTerminalBlockSpring { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Supporting 24V DC.
        /// </summary>
        public bool IsSupporting24VDC { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Supporting 115V AC.
        /// </summary>
        public bool IsSupporting115VAC { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Supporting 220V AC.
        /// </summary>
        public bool IsSupporting220VAC { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Isolated.
        /// </summary>
        public bool IsIsolated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Relay.
        /// </summary>
        public bool IsRelay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Triacs.
        /// </summary>
        public bool IsTriacs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Voltage.
        /// </summary>
        public bool IsVoltage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Current.
        /// </summary>
        public bool IsCurrent { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether Is it a Thermocouple.
        /// </summary>
        public bool IsThermocouple { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Hart Device.
        /// </summary>
        public bool HartDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Is Hart.
        /// </summary>
        public bool IsHart { get; set; }
                
        /// <summary>
        /// Gets or sets Wires Number.
        /// </summary>
        public int WiresNumber { get; set; }

        /// <summary>
        /// Gets or sets Analogic Type.
        /// </summary>
        public string AnalogicType { get; set; }

        /// <summary>
        /// Gets or sets Output Current.
        /// </summary>
        public int OutputCurrent { get; set; }

        /// <summary>
        /// Gets or sets Picture File Name.
        /// </summary>
        public string PictureFileName { get; set; }

        /// <summary>
        /// Gets or sets Data Sheet URL.
        /// </summary>
        public string DataSheetURL { get; set; }

        /// <summary>
        /// Gets or sets Max Number Devices.
        /// </summary>
        public int MaxNumberDevices { get; set; }

        /// <summary>
        /// Gets or sets Max Length.
        /// </summary>
        public string MaxLength { get; set; }

        /// <summary>
        /// Gets or sets Interface Nim.
        /// </summary>
        public string[] InterfaceNim { get; set; }
        #endregion
    }
}
