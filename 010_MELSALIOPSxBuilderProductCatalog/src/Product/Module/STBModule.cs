/*
 * Describes one module type in the product catalog as a serializable object that extends Module
 * and implements ISTBModule. String constants name module categories and a lookup key. Simple
 * settable properties hold electrical, wiring, terminal, channel and documentation data. The one
 * property with logic, Alim5Vcc, reads and writes the inherited PowerConsumption instead of its
 * own field.
 */
#region using

using MELSALIO.PSxBuilder.Interface.Product.Module;

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Module
{
    #region using

    using System;

    #endregion

    [Serializable]
    public class STBModule : Module, ISTBModule
    {
        #region Fields

        public const string EXTENSION_KIT_BEGINING_OF_SEGMENT = "KIT_EXTENSION_BOS";

        public const string EXTENSION_KIT_END_OF_SEGMENT = "KIT_EXTENSION_EOS";

        public const string POWER_SUPPLY_PDM = "POWER_SUPPLY_PDM";

        public const string KIT_AUX_POWER_SUPPLY = "KIT_AUX_POWER_SUPPLY";

        /// <summary>
        /// The constant's name and its string value differ, so code that matches on it must use the
        /// value as written.
        /// </summary>
        public const string COMMUNICATION_MODULE = "NIM_INTERFACE_RESEAU";

        public const string EXPERT_MODULE = "EXPERT_MODULE";

        public const string HART_EXPERT_MODULE = "HART_EXPERT_MODULE";

        public const string KIT_EXTENSION_CANOPEN = "KIT_EXTENSION_CANOPEN";

        public const string DIGITAL_INPUT = "DIGITAL_INPUT";      

        public const string DIGITAL_OUTPUT = "DIGITAL_OUTPUT";

        public const string ANALOG_INPUT = "ANALOG_INPUT";

        public const string ANALOG_OUTPUT = "ANALOG_OUTPUT";


        /// <summary>
        /// The value "Kind" is the same text as the name of the Kind property below.
        /// </summary>
        public const string MODULE_KIND = "Kind";
        /// <summary>
        /// Only a constant is held here; nothing in this class limits any count to 12.
        /// </summary>
        public const int MAX_CANOPEN_MODULE_NUMBER = 12;

        #endregion

        #region Properties

        public bool SupportsAutomaticSelection { get; set; }
        public string Version { get; set; }

        public string Packaging { get; set; }

        public float Length { get; set; }

        /// <summary>
        /// Has no storage of its own, so setting Alim5Vcc or PowerConsumption changes the value
        /// both of them return.
        /// </summary>
        public int Alim5Vcc
        {
            get { return PowerConsumption; }
            set { PowerConsumption = value; }
        }

        public int ConsumptionInput { get; set; }

        public int ConsumptionOutput { get; set; }        

        /// <summary>
        /// Held as a string rather than a number, so callers must parse it before comparing it to a
        /// count.
        /// </summary>
        public string MaxPeriphNumberPerSegment { get; set; }

        public string ChannelType { get; set; }

       
        public string Kind { get; set; }

        public bool IsTerminalBlockScrew { get; set; }

        public bool IsTerminalBlockSpring { get; set; }        

        public bool IsSupporting24VDC { get; set; }

        public bool IsSupporting115VAC { get; set; }

        public bool IsSupporting220VAC { get; set; }

        public bool IsIsolated { get; set; }
        public bool IsRelay { get; set; }

        public bool IsTriacs { get; set; }

        public bool IsVoltage { get; set; }

        public bool IsCurrent { get; set; }

        public bool IsThermocouple { get; set; }

        public bool HartDevice { get; set; }


        public bool IsHart { get; set; }


        public int WiresNumber { get; set; }


        public string AnalogicType { get; set; }


        public int OutputCurrent { get; set; }


        public string PictureFileName { get; set; }


        public string DataSheetURL { get; set; }


        public int MaxNumberDevices { get; set; }


        /// <summary>
        /// Also a string, and parsed by callers just as MaxPeriphNumberPerSegment is.
        /// </summary>
        public string MaxLength { get; set; }


        /// <summary>
        /// Has no initializer, so it stays null until it is assigned.
        /// </summary>
        public string[] InterfaceNim { get; set; }


        #endregion

        #region Constructors and Destructors

        public STBModule()
        {
        }

        #endregion
    }
}
