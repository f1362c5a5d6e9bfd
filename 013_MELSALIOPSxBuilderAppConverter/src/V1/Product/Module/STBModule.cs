/*
 * Describes one module kind as inherited Module data plus its own catalogue fields, exposed
 * through ISTBModule as get/set pairs over private fields with no validation. The one exception is
 * Alim5Vcc, which owns no field and forwards to the inherited PowerConsumption. Flags start false,
 * numbers 0, and strings and arrays null until something assigns them. Being [Serializable], its
 * private fields form its runtime-serialized state.
 */
using System;
using System.Xml.Serialization;
using log4net;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Module
{
    [Serializable]
    public class STBModule : Module, ISTBModule
    {

        /// <summary>
        /// Module category codes. Most values equal their constant names, but not all:
        /// COMMUNICATION_MODULE holds "NIM_INTERFACE_RESEAU" and the two extension-kit constants
        /// hold shortened forms, so callers must compare against the value, not the name.
        /// </summary>
        public const string EXTENSION_KIT_BEGINING_OF_SEGMENT = "KIT_EXTENSION_BOS";
        public const string EXTENSION_KIT_END_OF_SEGMENT = "KIT_EXTENSION_EOS";
        public const string POWER_SUPPLY_PDM = "POWER_SUPPLY_PDM";
        public const string KIT_AUX_POWER_SUPPLY = "KIT_AUX_POWER_SUPPLY";
        public const string COMMUNICATION_MODULE = "NIM_INTERFACE_RESEAU";
        /// <summary>
        /// EXPERT_MODULE and the four I/O codes carry the same strings as MXXModule's constants of
        /// the same names, but they are separate declarations. Changing one class's value does not
        /// change the other.
        /// </summary>
        public const string EXPERT_MODULE = "EXPERT_MODULE";
        public const string KIT_EXTENSION_CANOPEN = "KIT_EXTENSION_CANOPEN";
        public const string DIGITAL_INPUT = "DIGITAL_INPUT";
        public const string DIGITAL_OUTPUT = "DIGITAL_OUTPUT";
        public const string ANALOG_INPUT = "ANALOG_INPUT";
        public const string ANALOG_OUTPUT = "ANALOG_OUTPUT";
        /// <summary>
        /// Its value matches the name of the Kind property below.
        /// </summary>
        public const string MODULE_KIND = "Kind";
        /// <summary>
        /// Unlike the string codes around it, this is an int. This class only declares it and does
        /// not limit any count with it.
        /// </summary>
        public const int MAX_CANOPEN_MODULE_NUMBER = 12;

        #region ISTBModule Members

        private bool supportsAutomaticSelection;
        public bool SupportsAutomaticSelection
        {
            get { return supportsAutomaticSelection; }
            set { supportsAutomaticSelection = value; }
        }

        private string version;
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        private string packaging;
        public string Packaging
        {
            get { return packaging; }
            set { packaging = value; }
        }

        /// <summary>
        /// Length is a float while MaxLength further down is a string, so the caller must parse
        /// before comparing the two.
        /// </summary>
        private float length;
        public float Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// There is no backing field: reading or writing Alim5Vcc reads or writes the inherited
        /// PowerConsumption. Both names always show the same number, and setting either one
        /// overwrites what the other reports.
        /// </summary>
        public int Alim5Vcc
        {
            get { return PowerConsumption; }
            set { PowerConsumption = value; }
        }

        private int consumptionInput;
        public int ConsumptionInput
        {
            get { return consumptionInput; }
            set { consumptionInput = value; }
        }

        private int consumptionOutput;
        public int ConsumptionOutput
        {
            get { return consumptionOutput; }
            set { consumptionOutput = value; }
        }

        /// <summary>
        /// Held as text, not a number; nothing here parses it or checks it against
        /// MAX_CANOPEN_MODULE_NUMBER.
        /// </summary>
        private string maxPeriphNumberPerSegment;
        public string MaxPeriphNumberPerSegment
        {
            get { return maxPeriphNumberPerSegment; }
            set { maxPeriphNumberPerSegment = value; }
        }

        private string channelType;
        public string ChannelType
        {
            get { return channelType; }
            set { channelType = value; }
        }

        private string kind;
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }


        /// <summary>
        /// The screw and spring flags are independent, so both or neither may be true; nothing here
        /// enforces a single choice.
        /// </summary>
        private bool isTerminalBlockScrew;
        public bool IsTerminalBlockScrew
        {
            get { return isTerminalBlockScrew; }
            set { isTerminalBlockScrew = value; }
        }

        private bool isTerminalBlockSpring;
        public bool IsTerminalBlockSpring
        {
            get { return isTerminalBlockSpring; }
            set { isTerminalBlockSpring = value; }
        }

        private bool isSupporting24VDC;
        public bool IsSupporting24VDC
        {
            get { return isSupporting24VDC; }
            set { isSupporting24VDC = value; }
        }

        private bool isSupporting115VAC;
        public bool IsSupporting115VAC
        {
            get { return isSupporting115VAC; }
            set { isSupporting115VAC = value; }
        }

        private bool isSupporting220VAC;
        public bool IsSupporting220VAC
        {
            get { return isSupporting220VAC; }
            set { isSupporting220VAC = value; }
        }

        private bool isIsolated;
        public bool IsIsolated
        {
            get { return isIsolated; }
            set { isIsolated = value; }
        }

        private bool isRelay;
        public bool IsRelay
        {
            get { return isRelay; }
            set { isRelay = value; }
        }

        private bool isTriacs;
        public bool IsTriacs
        {
            get { return isTriacs; }
            set { isTriacs = value; }
        }

        private bool isVoltage;
        public bool IsVoltage
        {
            get { return isVoltage; }
            set { isVoltage = value; }
        }

        private bool isCurrent;
        public bool IsCurrent
        {
            get { return isCurrent; }
            set { isCurrent = value; }
        }

        private bool isThermocouple;
        public bool IsThermocouple
        {
            get { return isThermocouple; }
            set { isThermocouple = value; }
        }

        /// <summary>
        /// HartDevice and IsHart are two separate flags with separate fields, and setting one
        /// leaves the other unchanged.
        /// </summary>
        private bool hartDevice;
        public bool HartDevice
        {
            get { return hartDevice; }
            set { hartDevice = value; }
        }

        private bool isHart;
        public bool IsHart
        {
            get { return isHart; }
            set { isHart = value; }
        }

        private int wiresNumber;
        public int WiresNumber
        {
            get { return wiresNumber; }
            set { wiresNumber = value; }
        }


        private string analogicType;
        public string AnalogicType
        {
            get { return analogicType; }
            set { analogicType = value; }
        }

        private int outputCurrent;
        public int OutputCurrent
        {
            get { return outputCurrent; }
            set { outputCurrent = value; }
        }

        private string pictureFileName;
        public string PictureFileName
        {
            get { return pictureFileName; }
            set { pictureFileName = value; }
        }

        private string dataSheetURL;
        public string DataSheetURL
        {
            get { return dataSheetURL; }
            set { dataSheetURL = value; }
        }

        private int maxNumberDevices;
        public int MaxNumberDevices
        {
            get { return maxNumberDevices; }
            set { maxNumberDevices = value; }
        }

        private string maxLength;
        public string MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }


        /// <summary>
        /// Returns the stored array, not a copy, so edits by a caller show up in this module. It is
        /// null until assigned.
        /// </summary>
        private string[] interfaceNIM;
        public string[] InterfaceNim
        {
            get { return interfaceNIM; }
            set { interfaceNIM = value; }
        }
        #endregion
    }
}
