/*
 * Converts an automatic configuration between two shapes: a V3 control unit model made of areas,
 * categories and fields, and a V2 object made of rack selections plus per-rack I/O and module
 * lists. The V3-to-V2 path walks the Local and Remote areas and pulls product packages out of each
 * category's module container through CheckModuleCount and AddExpertInRackV2. It turns each
 * package into a V2 Input, Output or Expert entry. The V2-to-V3 path rebuilds category groups for
 * every V2 rack with AddModuleInCategory and AddExpertModuleInCategoryGroup, then hands the
 * document to LegacyAutomaticConfigurationModel for translation. Both public converters write
 * result false first, set it true only after a complete build, and log and return null when an
 * exception escapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// Holds only constants and static methods, with no shared state, so the converters and helpers
    /// can be called in any order and from separate callers without affecting each other.
    /// </summary>
    public class ControlUnitConfigurationConverters
    {
        /// <summary>
        /// Names of the category groups that Convert_AutoConfigurationLoadedFile_V2ToV3 writes into
        /// each V3 area. CATEGORYGROUP_OTHER_MODULE is the group that receives the V2 communication
        /// modules.
        /// </summary>
        public const string CATEGORYGROUP_AREA_CONF = "AreaConfiguration";
        public const string CATEGORYGROUP_DIGITAL_DC_INPUT = "DigitalDCInput";
        public const string CATEGORYGROUP_DIGITAL_AC_INPUT = "DigitalACInput";
        public const string CATEGORYGROUP_DIGITAL_TS_INPUT = "DigitalDCTimeStampInput";
        public const string CATEGORYGROUP_DIGITAL_DC_OUTPUT = "DigitalDCOutput";
        public const string CATEGORYGROUP_DIGITAL_AC_OUTPUT = "DigitalACOutput";
        public const string CATEGORYGROUP_ANALOG_INPUT = "AnalogInput";
        public const string CATEGORYGROUP_ANALOG_OUTPUT = "AnalogOutput";
        public const string CATEGORYGROUP_COUNTING_INPUT = "CountingInput";
        public const string CATEGORYGROUP_MOTION_MODULE = "Motion";
        public const string CATEGORYGROUP_THIRDPART_MODULE = "ThirdParty";
        public const string CATEGORYGROUP_ETHERNET_MODULE = "EthernetCommunication";
		public const string CATEGORYGROUP_MOTOR_CONTROL_MODULE = "MotorControl";
		public const string CATEGORYGROUP_OTHER_MODULE = "Other";

		/// <summary>
		/// Category names, used both to look up categories in a V3 area and to name the categories
		/// the V2-to-V3 path writes. CATEGORY_AREA_NAME and FIELD_AREA_NAME carry the same text, as
		/// do CATEGORY_COMMENT and FIELD_AREA_COMMENT.
		/// </summary>
		public const string CATEGORY_AREA_NAME = "AreaName";
        public const string CATEGORY_COMMENT = "AreaComment";
        public const string CATEGORY_RUGGEDIZED = "Ruggedized";
        public const string CATEGORY_GROUPMODULE_TYPE = "Grouping";
        public const string CATEGORY_RACK_CONF = "Rack";
        public const string CATEGORY_FUTURE_EXTENSIONS = "FutureExtension";
        public const string CATEGORY_POWERSUPPLY = "PowerSupply";
        public const string CATEGORY_NETWORK_INTERFACE = "NetworkInterface";
        public const string CATEGORY_SEGMENT_CABLE_LENGTH = "CableLength";
        public const string CATEGORY_PREFERRED_ACCESSORIES = "PreferredAccessory";
        public const string CATEGORY_24V_DC_IN = "Input24VDC";
        public const string CATEGORY_48V_DC = "Input48VDC";
        public const string CATEGORY_125V_DC = "Input125VDC";
        public const string CATEGORY_24V_AC = "Input24VAC";
        public const string CATEGORY_48V_AC = "Input48VAC";
        public const string CATEGORY_110_115V_AC = "Input110/115VAC";
        public const string CATEGORY_110_115V_AC_ISOLATED = "Input110/115VACIsolated";
        public const string CATEGORY_220_230V_AC = "Input220/230VAC";
		public const string CATEGORY_24_125V_DC = "Input24/125VDCTimeStamp";
		public const string CATEGORY_24V_DC_OUT = "Output24VDC";
        public const string CATEGORY_24V_DC_RELAY = "Output24VDCRelay";
        public const string CATEGORY_125V_DC_RELAY = "Output125VDCRelay";
        public const string CATEGORY_RELAY_AC = "Output24/240VACRelay";
        public const string CATEGORY_TRIACS_AC = "Output110/240VACTriac";
        public const string CATEGORY_ANA_CV_INPUT = "InputCurrentVoltageNotIsolated";
        public const string CATEGORY_ANA_CV_ISOLATED_INPUT = "InputCurrentVoltageIsolated";
        public const string CATEGORY_ANA_THERMOCOUPLE_INPUT = "InputThermocouple";
        public const string CATEGORY_ANA_HART_INPUT = "InputCurrentHart";
        public const string CATEGORY_ANA_CV_OUTPUT = "OutputCurrentVoltageNotIsolated";
        public const string CATEGORY_ANA_CV_ISOLATED_OUTPUT = "OutputCurrentVoltageIsolated";
        public const string CATEGORY_ANA_HART_OUTPUT = "OutputCurrentHart";
        public const string CATEGORY_SPEED_COUNTER = "SpeedCounter";
        public const string CATEGORY_SSI_ENCODER = "SSIEncoderInterface";
        public const string CATEGORY_PULSETRAIN = "PulseTrainOutput";
        public const string CATEGORY_WEIGHING = "Weighing";
		/// <summary>
		/// Each Ethernet category is searched for one hard-coded reference when V2 Expert entries
		/// are built, and each is recreated with that one module on the way back.
		/// </summary>
		public const string CATEGORY_BMXNOE0100 = "EthernetSwitch1Port";
		public const string CATEGORY_BMXNOE0110 = "EthernetSwitch1PortFactoryCast";
		public const string CATEGORY_BMENOC0301 = "EthernetSwitch3Ports";
		public const string CATEGORY_BMENOC0311 = "EthernetSwitch3PortsFactoryCast";
		public const string CATEGORY_BMXNOC0401 = "EthernetSwitch4Ports";
		/// <summary>
		/// Has the same text as CATEGORY_BMXNOC0401, so both names point at one V3 category and the
		/// two TryAddExpertModule calls read the same container, each looking for its own
		/// reference.
		/// </summary>
		public const string CATEGORY_BMXNOC0402 = "EthernetSwitch4Ports";
		public const string CATEGORY_BMXNOR0200 = "EthernetRTUModule";
		public const string CATEGORY_BMXNRP0200 = "EthernetRIODropOpticalMultiModeRepeater";
		public const string CATEGORY_BMXNRP0201 = "EthernetRIODropOpticalSingleModeRepeater";
		public const string CATEGORY_PMWNOW0300 = "WiFiAccessPoint";
		public const string CATEGORY_PARALLEL_INTERFACE_TESYS_U = "ParallelInterfaceForTesysUMotorStarter";
		public const string CATEGOTY_TESYS_U_MOTOR_STARTER = "TesysUMotorStarter";
		public const string CATEGORY_ASI = "ASIInterface";
		public const string CATEGORY_MODBUS = "MODBUSSerialLink";
		public const string CATEGORY_CANOPEN = "CANOPENInterface";

		/// <summary>
		/// Field names looked up inside categories. FIELD_MODULE_CONTAINER is the product-package
		/// list from which every module reference and quantity is read, and the field that
		/// AddModuleInCategory fills on the way back.
		/// </summary>
		public const string FIELD_AREA_NAME = "AreaName";
        public const string FIELD_AREA_COMMENT = "AreaComment";
        public const string FIELD_IS_ETHERNET_MAIN_RACK = "IsEthernetRack";
        public const string FIELD_MAIN_RACK_SELECTION = "MainRackSelection";
        public const string FIELD_EXTENDED_RACK_SELECTION = "ExtendedRackSelection";
        public const string FIELD_NO_EXTENDED_RACK = "NoExtendedRack";
        public const string FIELD_MINIMUN_RACK_NUMBER_SELECTION = "MinimumRackNumber";
		public const string FIELD_POWER_SUPPLY_PRODUCT_SELECTION = "PowerSupplyProduct";
		public const string FIELD_POWER_SUPPLY_KIND_SELECTION = "PowerSupplyKind";
		public const string FIELD_DIGITAL_CHANNEL_RESERVE = "DigitalChannelReserve";
        public const string FIELD_ANALOGIC_CHANNEL_RESERVE = "AnalogicChannelReserve";
        public const string FIELD_GLOBAL_EMPTY_SLOT_RESERVE = "GlobalEmptySlotCount";
        public const string FIELD_RUGGEDIZED = "IsRuggedized";
        public const string FIELD_MODULE_GROUPED = "HasModuleGrouped";
        public const string FIELD_NETWORK_INTERFACE = "NetworkInterfaceConfiguration";
        public const string FIELD_INTERSEGMENT_CABLE = "CableLengthConfiguration";
        public const string FIELD_ACCESSORY_CONNECTION = "AccessoryConnectionSelection";
        public const string FIELD_ACCESSORY_TERMINAL_BLOCK = "AccessoryTerminalBlockSelection";
        public const string FIELD_MODULE_CONTAINER = "ModuleContainer";
        public const string FIELD_SEGMENT_CONTAINER = "SegmentContainer";
        public const string FIELD_AUTO_SELECTION_CHANNEL = "IsAutomaticSelectionEnabled";
        public const string FIELD_GLOBAL_CHANNEL_COUNT = "GlobalChannelCount";

        /// <summary>
        /// Fallback for MaxRemoteArea, used only when the converter receives no settings object.
        /// </summary>
        private const int NB_MAX_REMOTE_AREAS = 16;
        /// <summary>
        /// References used to pick one entry out of a module container when a category can hold
        /// several module types. Helpers given null instead of one of these take the container's
        /// first entry.
        /// </summary>
        private const string BMXDDI6402K = "BMXDDI6402K";
        private const string BMXDDO6402K = "BMXDDO6402K";
        private const string BMXDAI1602 = "BMXDAI1602";
		private const string BMXDDI1602 = "BMXDDI1602";
		private const string BMXDDO1602 = "BMXDDO1602";
        private const string BMXDDO1612 = "BMXDDO1612";
        private const string BMXDRA0805 = "BMXDRA0805";
        private const string BMXDRA1605 = "BMXDRA1605";
        private const string BMXAMI0810 = "BMXAMI0810";
        private const string BMXART0814 = "BMXART0814";
        private const string BMXAMO0410 = "BMXAMO0410";
        /// <summary>
        /// Channels per module for the counter and encoder modules. The V3 quantity is divided by
        /// these and rounded up to give the V2 module count.
        /// </summary>
        private const int BMXEHC0200_NBCH = 2;
        private const int BMXEHC0800_NBCH = 8;
        private const int BMXEAE0300_NBCH = 3;
        private const string BMXEHC0200 = "BMXEHC0200";
        /// <summary>
        /// Designation texts copied into the Designation of the V2 Expert entries that the V3-to-V2
        /// path produces.
        /// </summary>
        private const string BMXEHC0200_DESIGNATION = "Counter module with frequency &lt; 60kHz";
        private const string BMXEHC0800 = "BMXEHC0800";
        private const string BMXEHC0800_DESIGNATION = "Counter module with frequency &lt; 10kHz";
        private const string BMXEAE0300 = "BMXEAE0300";
        private const string BMXEAE0300_DESIGNATION = "SSI encoder interface module";
        private const string BMXMSP0200 = "BMXMSP0200";
        private const string BMXMSP0200_DESIGNATION = "Pulse Train Output - 2 independent Ch";
        private const string PMESWT0100 = "PMESWT0100";
        private const string PMESWT0100_DESIGNATION = "Partner Module Ethernet System Weighing Transmitter 1 channel";
        private const string BMXNOE0100 = "BMXNOE0100";
        private const string BMXNOE0100_DESIGNATION = "Ethernet 1 port 10/100 RJ45";
        private const string BMXNOE0110 = "BMXNOE0110";
        private const string BMXNOE0110_DESIGNATION = "Ethernet 1 port 10/100 RJ45";
		private const string BMENOC0301 = "BMENOC0301";
		private const string BMENOC0301_DESIGNATION = "Ethernet Communication Module";
		private const string BMENOC0311 = "BMENOC0311";
		private const string BMENOC0311_DESIGNATION = "Factory Cast Ethernet Module";
		private const string BMXNOC0401 = "BMXNOC0401";
		private const string BMXNOC0401_DESIGNATION = "Ethernet 4 Port 10/100 RJ45";
		private const string BMXNOC0402 = "BMXNOC0402";
        private const string BMXNOC0402_DESIGNATION = "Ethernet 4 Port 10/100 RJ45";
        private const string BMXNOR0200 = "BMXNOR0200";
		private const string BMXNOR0200_DESIGNATION = "Ethernet 1 port 10/100 RJ45 - RTU";
		private const string BMXNRP0200 = "BMXNRP0200";
		private const string BMXNRP0200_DESIGNATION = "Fiber Converter MM/LC 2CH 100Mb";
		private const string BMXNRP0201 = "BMXNRP0201";
		private const string BMXNRP0201_DESIGNATION = "Fiber Converter SM/LC 2CH 100Mb";
		private const string PMXNOW0300 = "PMXNOW0300";
		private const string PMXNOW0300_DESIGNATION = "Wifi Access Point Module";
		private const string BMXEIA0100 = "BMXEIA0100";
		private const string BMXEIA0100_DESIGNATION = "AS-interface Module V3";
		private const string BMXNOM0200 = "BMXNOM0200";
		private const string BMXNOM0200_DESIGNATION = "Bus Module 2 RS485/232 port (SV &gt;= V1.4)";
		/// <summary>
		/// Unit written on each rebuilt V3 category: channel for I/O, counter and encoder
		/// categories, module for motion, third-party, Ethernet and communication categories.
		/// </summary>
		private const string UNIT_CHANNEL = "channel";
        private const string UNIT_MODULE = "module";

        /// <summary>
        /// Builds the V2 object from a V3 control unit model. result is set false at entry and true
        /// only after every Local and Remote area has been converted. An exception escaping any
        /// step, such as a missing Local area or an unreadable rack or power-supply field, is
        /// logged and gives null with result still false.
        /// </summary>
        public static AutoConfigurationV2 Convert_AutoConfigurationLoadedFile_V3ToV2(ControlUnitConfigurationModel controlUnit, AutoConfigurationSettings Settings, ref bool result)
        {
            try
            {
                result = false;

                AutoConfigurationV2 DataV2 = new AutoConfigurationV2();

                // With settings, the limit is the MaxNumber of the area setting whose Type is
                // Remote; without settings it is NB_MAX_REMOTE_AREAS, which is 16.
                DataV2.MaxRemoteArea = Settings != null ? Settings.AreaSettings.Area.FirstOrDefault(p => p.Type == "Remote").MaxNumber : NB_MAX_REMOTE_AREAS;
                DataV2.Version = controlUnit.Version;
				DataV2.CPU = new CPU();
                // V3 holds references and V2 holds part numbers, so every reference that crosses
                // into the V2 object goes through StringTool.ConvertReferenceToPartNumber; the
                // reverse path applies ConvertPartNumberToReference.
                DataV2.CPU.Reference = StringTool.ConvertReferenceToPartNumber(controlUnit.CPU.Reference);
                DataV2.Selection = new Selection();
                DataV2.Selection.Racks = new Racks();
                // Selections are appended in the order Local, Extended, Remote. The reverse path
                // and Convert_Remote_Rack_For_V3_Generation find entries by Type, not by position.
                DataV2.Selection.Racks.Rack = new List<Rack>();

                //Selection Main rack
                Rack selectedRackMain = new Rack();
                selectedRackMain.Type = "Local";

                // The Local area is required: its rack and power-supply fields are read without
                // guards, so a model without one ends in the outer catch and returns null.
                IAreaConfiguration localarea = controlUnit.Areas.FirstOrDefault(p => p.Name == "Local");
                ICategoryConfiguration localRackCategory = localarea.GetCategory(ControlUnitConfigurationConverters.CATEGORY_RACK_CONF);
                IFieldConfigurationModel localRackField = localRackCategory.GetField(ControlUnitConfigurationConverters.FIELD_MAIN_RACK_SELECTION);
                string rackReference = ((IProductPackageField)localRackField).Value.Reference;
                selectedRackMain.Selected = StringTool.ConvertReferenceToPartNumber(rackReference);
                DataV2.Selection.Racks.Rack.Add(selectedRackMain);

                //selection extended rack
                Rack selectedRackExtended = new Rack();
                selectedRackExtended.Type = "Extended";

                // The extended rack selection comes from the Local area's rack category and is
                // stored once for the whole file rather than per area.
                localRackField = localRackCategory.GetField(ControlUnitConfigurationConverters.FIELD_EXTENDED_RACK_SELECTION);
                rackReference = ((IProductPackageField)localRackField).Value.Reference;
                selectedRackExtended.Selected = StringTool.ConvertReferenceToPartNumber(rackReference);
                DataV2.Selection.Racks.Rack.Add(selectedRackExtended);

                Rack selectedRackRemote = new Rack();
                selectedRackRemote.Type = "Remote";

                // The Remote area is optional. When it is absent, rackReference still holds the
                // extended rack reference read above, so the Remote rack selection takes that
                // value.
                IAreaConfiguration remoteArea = controlUnit.Areas.FirstOrDefault(p => p.Name == "Remote");

                if (remoteArea != null)
                {
                    ICategoryConfiguration remoteRackCategory = remoteArea.GetCategory(ControlUnitConfigurationConverters.CATEGORY_RACK_CONF);
                    IFieldConfigurationModel remoteRackField = remoteRackCategory.GetField(ControlUnitConfigurationConverters.FIELD_MAIN_RACK_SELECTION);
                    rackReference = ((IProductPackageField)remoteRackField).Value.Reference;
                }
                selectedRackRemote.Selected = StringTool.ConvertReferenceToPartNumber(rackReference);
                DataV2.Selection.Racks.Rack.Add(selectedRackRemote);

                //power supplies
                DataV2.Selection.PowerSupply = new PowerSupply();
                // Only the Local area's power supply is read. V2 keeps a single power-supply
                // selection, which the reverse path copies into every area it rebuilds.
                ICategoryConfiguration localPowerSupplyCategory = localarea.GetCategory(CATEGORY_POWERSUPPLY);
                IFieldConfigurationModel localPowerSupplyField = localPowerSupplyCategory.GetField(FIELD_POWER_SUPPLY_PRODUCT_SELECTION);
                string localPowerSupply = ((IProductPackageField)localPowerSupplyField).Value.Reference;
                DataV2.Selection.PowerSupply.Selected = StringTool.ConvertReferenceToPartNumber(localPowerSupply);

                DataV2.IODefinition = new IODefinition();
                DataV2.IODefinition.Rack = new List<Rack>();


                // Each area named Local or Remote becomes one V2 rack in IODefinition; areas with
                // any other name are left out entirely.
                foreach (IAreaConfiguration area in controlUnit.Areas)
                {
                    if (area.Name.Equals("Local") || area.Name.Equals("Remote"))
                    {
                        Rack rackModel = new Rack();
                        rackModel.Type = area.Name;

                        //Category Area
                        //nothing in V2

                        //Category Rack
                        ICategoryConfiguration currentcategory = area.GetCategory(CATEGORY_RACK_CONF);
                        IFieldConfigurationModel field = null;

                        try
                        {
                            // The minimum rack number is read only for areas that are not local.
                            // For a Local area, or when the lookup throws, field stays null and
                            // MinNumber is left unset.
                            if (!(area is ILocalAreaConfiguration))
                            {
                                field = currentcategory.GetField(FIELD_MINIMUN_RACK_NUMBER_SELECTION);
                            }
                        }
                        catch { }
                        if (field != null)
                        {
                            rackModel.MinNumber = ((IIntegerField)field).Value.ToString();
                        }

                        // The no-extended-rack flag and the extended rack field are read inside
                        // one try, so an exception from either leaves both at their defaults here.
                        IFieldConfigurationModel fieldExt = null;
                        IBooleanField noExtendedRack = null;
                        bool bNoExtendedRack = false;
                        try
                        {
                            // The flag is optional: when the field is absent or is not a boolean
                            // field, bNoExtendedRack stays false.
                            if (currentcategory.ContainsField(FIELD_NO_EXTENDED_RACK))
                            {
                                noExtendedRack = currentcategory.GetField(FIELD_NO_EXTENDED_RACK) as IBooleanField;
                                bNoExtendedRack = noExtendedRack != null && noExtendedRack.Value;
                            }
                            fieldExt = currentcategory.GetField(FIELD_EXTENDED_RACK_SELECTION);

                        }
                        catch { }

                        // Example: flag false and an extended field whose product value is set
                        // gives true; a set flag, a missing extended field, or a field with a null
                        // Value gives false.
                        rackModel.ExtendedRack = !bNoExtendedRack && fieldExt != null && ((IProductPackageField)fieldExt).Value != null;

                        //Category cabinet
                        rackModel.Cabinet = new Cabinet();
                        // These two lookups are not guarded, so an area without its name or
                        // comment category ends the whole conversion through the outer catch.
                        rackModel.Cabinet.Name = ((IStringField)area.GetCategory(CATEGORY_AREA_NAME).GetField(FIELD_AREA_NAME)).Value;
                        rackModel.Cabinet.Comment = ((IStringField)area.GetCategory(CATEGORY_COMMENT).GetField(FIELD_AREA_COMMENT)).Value;

                        //Category spare
                        rackModel.Spare = new Spare();
                        field = null;
                        // Each spare value is read in its own try, so one missing field leaves
                        // only that Spare member unset while the others are still filled; the
                        // integers become strings in the V2 object.
                        try
                        {
                            field = area.GetCategory(CATEGORY_FUTURE_EXTENSIONS).GetField(FIELD_DIGITAL_CHANNEL_RESERVE);
                        }
                        catch { }
                        if (field != null)
                        {
                            rackModel.Spare.Dis_IO = ((IIntegerField)field).Value.ToString();
                        }

                        field = null;
                        try
                        {
                            field = area.GetCategory(CATEGORY_FUTURE_EXTENSIONS).GetField(FIELD_ANALOGIC_CHANNEL_RESERVE);
                        }
                        catch { }
                        if (field != null)
                        {
                            rackModel.Spare.Ana_IO = ((IIntegerField)field).Value.ToString();
                        }

                        field = null;
                        try
                        {
                            field = area.GetCategory(CATEGORY_FUTURE_EXTENSIONS).GetField(FIELD_GLOBAL_EMPTY_SLOT_RESERVE);
                        }
                        catch { }
                        if (field != null)
                        {
                            rackModel.Spare.Slots = ((IIntegerField)field).Value.ToString();
                        }

                        //Category Digital
                        //Category Digital/DC
                        //Category Digital/DC/Input
                        rackModel.Digital = new Digital();
                        // Each Add...ToTheList call below reads one category, appends at most one
                        // entry to the list, and adds nothing when CheckModuleCount finds no
                        // package.
                        rackModel.Digital.DirectCurrent = new DirectCurrent();
                        List<Input> DCinLst = new List<Input>();

                        //────────────────────────────── 24V ────────────────────────────

                        AddDigitalInputModuleToTheList(CATEGORY_24V_DC_IN, BMXDDI6402K, area, ref DCinLst, Voltage: Translations_EN.AutoConfiguration_VOLTAGE_24);
                        // The three 24V calls read the same category with three different
                        // references, so each present module type gives its own entry; this one
                        // and the one before it are positive logic.
                        AddDigitalInputModuleToTheList(CATEGORY_24V_DC_IN, BMXDDI1602, area, ref DCinLst, Translations_EN.AutoConfiguration_VOLTAGE_24, true, false, false);
                        // This is the only negative-logic input, and it is appended after the
                        // positive-logic 24V entries. The reverse path merges negative-logic
                        // inputs into the 24V category added before them, so that order matters.
                        AddDigitalInputModuleToTheList(CATEGORY_24V_DC_IN, BMXDAI1602, area, ref DCinLst, Translations_EN.AutoConfiguration_VOLTAGE_24, false, true, false);

                        //──────────────────────────── 48 V ────────────────────────────────

                        AddDigitalInputModuleToTheList(CATEGORY_48V_DC, null, area, ref DCinLst, Voltage: Translations_EN.AutoConfiguration_VOLTAGE_48);

                        //────────────────────────────── 125V ──────────────────────────────

                        AddDigitalInputModuleToTheList(CATEGORY_125V_DC, null, area, ref DCinLst, Voltage: Translations_EN.AutoConfiguration_VOLTAGE_125);

                        // The lists are attached to the rack after every call, so an empty list is
                        // stored when no category yields a package.
                        rackModel.Digital.DirectCurrent.Input = DCinLst;

                        //Output
                        List<Output> DCoutLst = new List<Output>();

                        //────────────────────────────── 24V ────────────────────────────

                        AddDigitalOutputModuleToTheList(CATEGORY_24V_DC_OUT, BMXDDO6402K, area, ref DCoutLst, Voltage: Translations_EN.AutoConfiguration_VOLTAGE_24);
                        // The output side mirrors the inputs: two positive-logic 24V entries, then
                        // a negative-logic one on the next line that the reverse path merges into
                        // the 24V output category.
                        AddDigitalOutputModuleToTheList(CATEGORY_24V_DC_OUT, BMXDDO1602, area, ref DCoutLst, Translations_EN.AutoConfiguration_VOLTAGE_24, true, false, false);
                        AddDigitalOutputModuleToTheList(CATEGORY_24V_DC_OUT, BMXDDO1612, area, ref DCoutLst, Translations_EN.AutoConfiguration_VOLTAGE_24, false, true, false);

                        // Both relay references are searched in the same 24V relay category; each
                        // present reference adds its own entry, marked as relay and as neither
                        // positive nor negative logic.
                        AddDigitalOutputModuleToTheList(CATEGORY_24V_DC_RELAY, BMXDRA0805, area, ref DCoutLst, Translations_EN.AutoConfiguration_VOLTAGE_24, false, false, true, false);
                        AddDigitalOutputModuleToTheList(CATEGORY_24V_DC_RELAY, BMXDRA1605, area, ref DCoutLst, Translations_EN.AutoConfiguration_VOLTAGE_24, false, false, true, false);

                        //────────────────────────────── 125V ────────────────────────────

						AddDigitalOutputModuleToTheList(CATEGORY_125V_DC_RELAY, null, area, ref DCoutLst, Translations_EN.AutoConfiguration_VOLTAGE_125, false, false, true, false);

                        rackModel.Digital.DirectCurrent.Output = DCoutLst;


                        //Category Digital/AC
                        rackModel.Digital.AlternativeCurrent = new AlternativeCurrent();

                        //Category Digital/AC/Input
                        List<Input> ACinLst = new List<Input>();

                        //────────────────────────────── Standard ────────────────────────────

						AddDigitalInputModuleToTheList(CATEGORY_24V_AC, null, area, ref ACinLst, Translations_EN.AutoConfiguration_VOLTAGE_24, false, false, false);

						// Calls with a null reference take whichever entry comes first in that
						// category's container, because the category is not narrowed to one module
						// type.
						AddDigitalInputModuleToTheList(CATEGORY_48V_AC, null, area, ref ACinLst, Translations_EN.AutoConfiguration_VOLTAGE_48, false, false, false);

						// The 110V standard and isolated calls pass the same voltage text and
						// differ only in IsIsolated, which the reverse path uses to choose between
						// the two categories.
						AddDigitalInputModuleToTheList(CATEGORY_110_115V_AC, null, area, ref ACinLst, Translations_EN.AutoConfiguration_VOLTAGE_110, false, false, false);

                        //────────────────────────────── Isolated ────────────────────────────

 						AddDigitalInputModuleToTheList(CATEGORY_110_115V_AC_ISOLATED, null, area, ref ACinLst, Translations_EN.AutoConfiguration_VOLTAGE_110, false, false, true);

						AddDigitalInputModuleToTheList(CATEGORY_220_230V_AC, null, area, ref ACinLst, Translations_EN.AutoConfiguration_VOLTAGE_220, false, false, false);

                        // Unlike the DC calls, these AC inputs are all given explicit positive and
                        // negative flags of false.
                        rackModel.Digital.AlternativeCurrent.Input = ACinLst;

                        //Category Digital/AC/Output
                        List<Output> ACoutLst = new List<Output>();

                        //────────────────────────────── Relay ────────────────────────────

                        AddDigitalOutputModuleToTheList(CATEGORY_RELAY_AC, BMXDRA1605, area, ref ACoutLst, null, false, false, true, false);

                        //────────────────────────────── Triacs ────────────────────────────

                        AddDigitalOutputModuleToTheList(CATEGORY_TRIACS_AC, null, area, ref ACoutLst, null, false, false, false, true);

                        // AC outputs are built with a null voltage; the reverse path chooses their
                        // category from the Relay and Triacs flags alone, with Relay taking
                        // priority.
                        rackModel.Digital.AlternativeCurrent.Output = ACoutLst;

                        //Category Digital/TS
                        rackModel.Digital.TimeStamp = new DigitalList();

                        //Category Digital/TS/Input
                        List<Input> TStinLst = new List<Input>();

                        //────────────────────────────── Locked TimeStamping ────────────────────────────

                        AddDigitalInputModuleToTheList(CATEGORY_24_125V_DC, null, area, ref TStinLst, null, true, false, false);

                        // Time-stamp inputs carry a null voltage and positive logic; the reverse
                        // path puts every time-stamp input back into the single
                        // CATEGORY_24_125V_DC category.
                        rackModel.Digital.TimeStamp.Input = TStinLst;

                        //Category Analogic
                        rackModel.Analogic = new Analogic();
                        //Category Analogic/Input
                        List<Input> ANAinLst = new List<Input>();

                        //────────────────────────────── Creq_ana_AMI_E_NO ────────────────────────────

                        AddAnalogicInputModuleToTheList(CATEGORY_ANA_CV_INPUT, null, area, ref ANAinLst, false, true, false, true);

                        //────────────────────────────── Creq_ana_AMI_E_IB ────────────────────────────

                        AddAnalogicInputModuleToTheList(CATEGORY_ANA_CV_ISOLATED_INPUT, BMXAMI0810, area, ref ANAinLst, true, true, false, true);

                        //────────────────────────────── Creq_ana_ARTx_E_IB ────────────────────────────

                        AddAnalogicInputModuleToTheList(CATEGORY_ANA_THERMOCOUPLE_INPUT, BMXART0814, area, ref ANAinLst, true, false, false, true, true);

                        //────────────────────────────── Creq_ana_ARTx_E_IC ────────────────────────────

                        AddAnalogicInputModuleToTheList(CATEGORY_ANA_HART_INPUT, BMXART0814, area, ref ANAinLst, true, false, true, false, false);

                        // The analog flags are read back in the order HartDevice, HasThermocouple,
                        // IsIsolated. The HART input returns to its own category, the thermocouple
                        // input (isolated and thermocouple) to the thermocouple category, and the
                        // non-isolated current/voltage input, with all three false, to
                        // CATEGORY_ANA_CV_INPUT.
                        rackModel.Analogic.Input = ANAinLst;

                        //Category Analogic/Output

                        List<Output> ANAoutLst = new List<Output>();

                        //────────────────────────────── Creq_ana_AMO_S_NO ────────────────────────────

                        AddAnalogicOutputModuleToTheList(CATEGORY_ANA_CV_OUTPUT, null, area, ref ANAoutLst, false, true, false, false);

                        //────────────────────────────── Creq_ana_AMO_S_IB ────────────────────────────

                        AddAnalogicOutputModuleToTheList(CATEGORY_ANA_CV_ISOLATED_OUTPUT, BMXAMO0410, area, ref ANAoutLst, true, true, false, true);

                        //────────────────────────────── Creq_ana_ARTx_S_IC ────────────────────────────

                        AddAnalogicOutputModuleToTheList(CATEGORY_ANA_HART_OUTPUT, null, area, ref ANAoutLst, true, true, true, false);

                        // On the way back, analog outputs are sorted by HartDevice first and
                        // IsIsolated second, so the HART output, also flagged isolated, still
                        // returns to the HART category.
                        rackModel.Analogic.Output = ANAoutLst;


                        //Category Module
                        rackModel.Modules = new Modules();

                        #region counting modules
                        //Category Module/CountingInput

                        rackModel.Modules.Counting = new List<Expert>();

                        ICategoryConfiguration oCategory;
                        bool bAutomaticSelectionEnabled=false;
                        IFieldConfigurationModel localField = null;

                        // The speed-counter category can hold both counter module types; each is
                        // found below by its own reference in the one container.
                        oCategory = area.GetCategory(ControlUnitConfigurationConverters.CATEGORY_SPEED_COUNTER);
                        try
                        {
                            localField = oCategory.GetField(ControlUnitConfigurationConverters.FIELD_AUTO_SELECTION_CHANNEL);
                        }
                        catch { }
                        // A missing or unreadable auto-selection field is treated as disabled.
                        bAutomaticSelectionEnabled = localField != null ? ((IBooleanField)localField).Value : false;

                        try
                        {
                            // The container lookup reuses localField, so on success it replaces
                            // the auto-selection field read above.
                            localField = oCategory.GetField(ControlUnitConfigurationConverters.FIELD_MODULE_CONTAINER);
                        }
                        catch { }
                        if (localField != null)
                        {
                            if (bAutomaticSelectionEnabled)
                            {
                                int iGlobalChanelCount = ((IIntegerField)oCategory.GetField(ControlUnitConfigurationConverters.FIELD_GLOBAL_CHANNEL_COUNT)).Value;
                            }

							#region V3 to V2 for BMXEHC0200
							IProductPackage productPackage;
                            // FirstOrDefault yields null when no entry carries this reference, and
                            // the module is then skipped.
                            productPackage = ((IFieldValue<IEnumerable<IPackageField<IProductPackage>>>)((IProductPackageListField)localField)).Value.FirstOrDefault(ch => (((IFieldValue<IProductPackage>)ch).Value).Object.Reference.Equals(BMXEHC0200))?.Value;

                            if (productPackage != null)
                            {
                            Expert BMXEHC0200_Module = new Expert();
                            BMXEHC0200_Module.Designation = BMXEHC0200_DESIGNATION;
                            BMXEHC0200_Module.Reference = StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference);
                            // Rounds the quantity up to whole modules of two channels: 5 gives 5 /
                            // 2 = 2 plus 1 for the remainder, so Value "3"; 4 gives "2"; 0 gives
                            // "0".
                            BMXEHC0200_Module.Value = (productPackage.Quantity / BMXEHC0200_NBCH +
                                                        (productPackage.Quantity % BMXEHC0200_NBCH == 0 ? 0 : 1)).ToString();

                            rackModel.Modules.Counting.Add(BMXEHC0200_Module);
                            }
							#endregion

							#region V3 to V2 for BMXEHC0800
							// Any entry in the container whose reference does not match is
							// skipped, and a missing match skips the module in the same way as
							// above.
							productPackage = ((IFieldValue<IEnumerable<IPackageField<IProductPackage>>>)((IProductPackageListField)localField)).Value.FirstOrDefault(ch => (((IFieldValue<IProductPackage>)ch).Value).Object.Reference.Equals(BMXEHC0800))?.Value;

							if (productPackage != null)
							{
							Expert BMXEHC0800_Module = new Expert();
							BMXEHC0800_Module.Designation = BMXEHC0800_DESIGNATION;
							BMXEHC0800_Module.Reference = StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference);
							// Same rounding with eight channels per module: 9 gives 1 + 1 = 2
							// modules and 16 gives 2.
							BMXEHC0800_Module.Value = (productPackage.Quantity / BMXEHC0800_NBCH +
														(productPackage.Quantity % BMXEHC0800_NBCH == 0 ? 0 : 1)).ToString();

							rackModel.Modules.Counting.Add(BMXEHC0800_Module);
							}
							#endregion
                        }

                        // Reset before the next lookup so that a container left from the
                        // speed-counter category is not taken as the SSI container when the SSI
                        // lookup fails.
                        localField = null;
                        try
                        {
                            localField = area.GetCategory(ControlUnitConfigurationConverters.CATEGORY_SSI_ENCODER).GetField(ControlUnitConfigurationConverters.FIELD_MODULE_CONTAINER);
                        }
                        catch { }
                        if (localField != null)
                        {
							#region V3 to V2 for BMXEAE0300
							// The same lookup by reference applies here. An SSI category whose
							// container holds no BMXEAE0300 entry adds no module.
							IProductPackage productPackage = ((IFieldValue<IEnumerable<IPackageField<IProductPackage>>>)((IProductPackageListField)localField)).Value.FirstOrDefault(ch => (((IFieldValue<IProductPackage>)ch).Value).Object.Reference.Equals(BMXEAE0300))?.Value;

							if (productPackage != null)
							{
							Expert BMXEAE0300_Module = new Expert();
                            BMXEAE0300_Module.Designation = BMXEAE0300_DESIGNATION;
                            BMXEAE0300_Module.Reference = StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference);
                            // Three channels per module: 7 gives 2 + 1 = 3 modules and 6 gives 2.
                            BMXEAE0300_Module.Value = (productPackage.Quantity / BMXEAE0300_NBCH +
                                                        (productPackage.Quantity % BMXEAE0300_NBCH == 0 ? 0 : 1)).ToString();

                            rackModel.Modules.Counting.Add(BMXEAE0300_Module);
                            }
							#endregion
                        }

                        #endregion
                        #region motion module
                        //Category Module/Motion
                        rackModel.Modules.Motion = new List<Expert>();


                        try
                        {
                            // Pulse-train motion modules are read only for the Local area, so a
                            // Remote rack always gets an empty Motion list. Errors here are
                            // swallowed and the rest of the rack is still built.
                            if (area is ILocalAreaConfiguration)
                            {
                                AddExpertInRackV2(area.GetCategory(ControlUnitConfigurationConverters.CATEGORY_PULSETRAIN), rackModel.Modules.Motion, BMXMSP0200, BMXMSP0200_DESIGNATION);
                            }
                        }
                        catch { }

                        #endregion
                        #region 3rd party module
						//Category Module/ThirdParty
						rackModel.Modules.ThirdParty = new List<Expert>();

						// Weighing modules are taken from their category with the quantity copied
						// as the count, with no division by channels.
						AddExpertInRackV2(area.GetCategory(ControlUnitConfigurationConverters.CATEGORY_WEIGHING), rackModel.Modules.ThirdParty, PMESWT0100, PMESWT0100_DESIGNATION);
                        #endregion
                        #region ethernet communication module
                        //Category Module/EthernetCommunication
                        rackModel.Modules.Ethernet = new List<Expert>();

                        // Ethernet categories may be absent from an area, so these calls go
                        // through TryAddExpertModule, which checks HasCategory first. A failure in
                        // one call does not stop the others.
                        TryAddExpertModule(area, CATEGORY_BMXNOE0100, rackModel.Modules.Ethernet, BMXNOE0100, "Ethernet 1 port 10/100 RJ45");
                        TryAddExpertModule(area, CATEGORY_BMXNOE0110, rackModel.Modules.Ethernet, BMXNOE0110, "Ethernet 1 port 10/100 RJ45");
						TryAddExpertModule(area, CATEGORY_BMENOC0301, rackModel.Modules.Ethernet, BMENOC0301, BMENOC0301_DESIGNATION);
						TryAddExpertModule(area, CATEGORY_BMENOC0311, rackModel.Modules.Ethernet, BMENOC0311, BMENOC0311_DESIGNATION);
						TryAddExpertModule(area, CATEGORY_BMXNOC0401, rackModel.Modules.Ethernet, BMXNOC0401, "Ethernet 4 Port 10/100 RJ45");
						TryAddExpertModule(area, CATEGORY_BMXNOC0402, rackModel.Modules.Ethernet, BMXNOC0402, "Ethernet 4 Port 10/100 RJ45");
						TryAddExpertModule(area, CATEGORY_BMXNOR0200, rackModel.Modules.Ethernet, BMXNOR0200, BMXNOR0200_DESIGNATION);
						TryAddExpertModule(area, CATEGORY_BMXNRP0200, rackModel.Modules.Ethernet, BMXNRP0200, BMXNRP0200_DESIGNATION);
						TryAddExpertModule(area, CATEGORY_BMXNRP0201, rackModel.Modules.Ethernet, BMXNRP0201, BMXNRP0201_DESIGNATION);
						TryAddExpertModule(area, CATEGORY_PMWNOW0300, rackModel.Modules.Ethernet, PMXNOW0300, PMXNOW0300_DESIGNATION);

						#endregion
						#region communication module
						//Category Module/Communication
						rackModel.Modules.Communication = new List<Expert>();

						// Communication modules fill the V2 Communication list; the reverse path
						// files them under CATEGORYGROUP_OTHER_MODULE.
						AddExpertInRackV2(area.GetCategory(CATEGORY_ASI), rackModel.Modules.Communication, BMXEIA0100, BMXEIA0100_DESIGNATION);
						AddExpertInRackV2(area.GetCategory(CATEGORY_MODBUS), rackModel.Modules.Communication, BMXNOM0200, BMXNOM0200_DESIGNATION);

						#endregion
						// The rack is added only once every category has been read. An exception
						// partway through abandons the whole conversion, not just this rack.
						DataV2.IODefinition.Rack.Add(rackModel);

                    }
                }

                // result becomes true only here, after every Local and Remote area has been
                // converted.
                result = true;

                return DataV2;
            }
            catch (Exception e)
            {
                // Only the exception message is logged; the caller receives null and result stays
                // false.
                ApplicationContext.Logger.Error(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Calls AddExpertInRackV2 only when the area has the category. Returns true when the
        /// category exists and no exception escapes, which does not mean a module was added,
        /// because AddExpertInRackV2 handles its own errors; the callers here ignore the result.
        /// </summary>
        private static bool TryAddExpertModule(IAreaConfiguration area, string category, List<Expert> listOfExpertModules, string moduleReference, string moduleDesignation)
        {
            if (area.HasCategory(category))
            {
                try
                {
                    AddExpertInRackV2(area.GetCategory(category), listOfExpertModules, moduleReference, moduleDesignation);
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Returns one product package from a category's module container: the entry with the given
        /// reference, or the first entry when the reference is null. A category or container lookup
        /// that throws, an absent container, or no matching entry all give null, which the Add
        /// helpers take as module not present.
        /// </summary>
        private static IProductPackage CheckModuleCount(string Category, string HardCodedReference, IAreaConfiguration area)
        {
            IFieldConfigurationModel oField = null;

            // Any exception from the category or field lookup returns null at once, so a missing
            // category never reaches the cast below.
            try
            {
                oField = area.GetCategory(Category).GetField(ControlUnitConfigurationConverters.FIELD_MODULE_CONTAINER);
            }
            catch
            {
                return null;
            }

            if (oField != null)
            {
                IProductPackage productPackage = null;
                if (HardCodedReference != null)
                {
                    // An entry that is absent makes FirstOrDefault return null, and null is then
                    // returned to the caller.
                    productPackage = ((IFieldValue<IEnumerable<IPackageField<IProductPackage>>>)((IProductPackageListField)oField)).Value.FirstOrDefault(ch => (((IFieldValue<IProductPackage>)ch).Value).Object.Reference.Equals(HardCodedReference))?.Value;
                }
                else
                {
                    // With no reference, the first entry is taken whatever module it holds; an
                    // empty container gives null.
                    productPackage = ((IFieldValue<IEnumerable<IPackageField<IProductPackage>>>)((IProductPackageListField)oField)).Value.FirstOrDefault()?.Value;
                }
                return productPackage;

            }
            return null;
        }

        /// <summary>
        /// Appends one V2 Input built from the package CheckModuleCount returns, and returns false
        /// without touching the list when there is none. Voltage is set only when not null; the
        /// logic and isolation flags are copied as passed, with positive logic the default.
        /// </summary>
        private static bool AddDigitalInputModuleToTheList(String Category, String HardCodedReference, IAreaConfiguration area, ref List<Input> list, String Voltage, bool PositiveLogic = true, bool NegativeLogic = false, bool IsIsolated = false)
        {
            IProductPackage productPackage = CheckModuleCount(Category, HardCodedReference, area);

            if (productPackage == null) return false;

            Input DC_input = new Input();
            if (Voltage != null)
            {
                DC_input.Voltage = Voltage;
            }
            DC_input.Reference = StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference);
            // The quantity is stored as the single element of Text; the reverse path reads Text[0]
            // back as the module value.
            DC_input.Text = new string[] { productPackage.Quantity.ToString() };
            DC_input.PositiveLogic = PositiveLogic;
            DC_input.NegativeLogic = NegativeLogic;
            DC_input.IsIsolated = IsIsolated;

            list.Add(DC_input);

            return true;
        }

        /// <summary>
        /// Appends one V2 output for the module. The Relay and Triacs arguments are copied onto
        /// the output in this method.
        /// </summary>
        private static bool AddDigitalOutputModuleToTheList(String Category, String HardCodedReference, IAreaConfiguration area, ref List<Output> list, String Voltage, bool PositiveLogic = true, bool NegativeLogic = false, bool Relay = false, bool Triacs = false)
        {
            IProductPackage productPackage = CheckModuleCount(Category, HardCodedReference, area);

            if (productPackage == null) return false;

            Output DC_output = new Output();
            if (Voltage != null)
            {
                DC_output.Voltage = Voltage;
            }
            DC_output.Reference = StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference);
            // As for inputs, the quantity goes into Text as one element, which the reverse path
            // reads back as Text[0].
            DC_output.Text = new string[] { productPackage.Quantity.ToString() };
            DC_output.PositiveLogic = PositiveLogic;
            DC_output.NegativeLogic = NegativeLogic;
            DC_output.Relay = Relay;
            DC_output.Triacs = Triacs;

            list.Add(DC_output);

            return true;
        }

        /// <summary>
        /// Works like the digital variant but gives the entry measurement flags instead of a
        /// voltage or logic. The reverse path chooses the analog category from HartDevice,
        /// HasThermocouple and IsIsolated.
        /// </summary>
        private static bool AddAnalogicInputModuleToTheList(String Category, String HardCodedReference, IAreaConfiguration area, ref List<Input> list, bool IsIsolated = false, bool MeasureCurrent = false, bool HartDevice = false, bool MeasureVoltage = false, bool HasThermocouple = false)
        {
            IProductPackage productPackage = CheckModuleCount(Category, HardCodedReference, area);

            if (productPackage == null) return false;

            Input analog_input = new Input
            {
                HasThermocouple = HasThermocouple,
                IsIsolated = IsIsolated,
                MeasureVoltage = MeasureVoltage,
                MeasureCurrent = MeasureCurrent,
                HartDevice = HartDevice,
                Reference = StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference),
            };
            analog_input.Text = new string[] { productPackage.Quantity.ToString() };
            list.Add(analog_input);

            return true;
        }

        /// <summary>
        /// Analog output counterpart of the input helper. It has no thermocouple flag, so the
        /// reverse path sorts outputs by HartDevice and IsIsolated only.
        /// </summary>
        private static bool AddAnalogicOutputModuleToTheList(String Category, String HardCodedReference, IAreaConfiguration area, ref List<Output> list, bool IsIsolated = false, bool MeasureCurrent = false, bool HartDevice = false, bool MeasureVoltage = false)
        {
            IProductPackage productPackage = CheckModuleCount(Category, HardCodedReference, area);

            if (productPackage == null) return false;

            Output analog_output = new Output
            {
                MeasureVoltage = MeasureVoltage,
                IsIsolated = IsIsolated,
                MeasureCurrent = MeasureCurrent,
                HartDevice = HartDevice,
                Reference = StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference),
            };
            analog_output.Text = new string[] { productPackage.Quantity.ToString() };
            list.Add(analog_output);

            return true;
        }

        /// <summary>
        /// Builds a V3 document from a V2 object and translates it into the control unit model.
        /// result starts false and becomes true only after the translation returns. Any exception,
        /// for example a V2 rack missing its Cabinet or Spare, is logged and gives null.
        /// </summary>
        public static ControlUnitConfigurationModel Convert_AutoConfigurationLoadedFile_V2ToV3(AutoConfigurationV2 DataV2, ref bool result)
        {
            result = false;

            try
            {
				AutoConfigurationV3 DataV3 = new AutoConfigurationV3();
				// The document is always stamped as version 03.00, whatever version the V2 input
				// carried.
				DataV3.Version = "03.00";
                DataV3.CPU = new CPU();
                DataV3.CPU.Reference = StringTool.ConvertPartNumberToReference(DataV2.CPU.Reference);

                DataV3.AreaDefinition = new AreaDefinition();
                DataV3.AreaDefinition.Area = new List<Area>();

                #region Areas
                // Each V2 rack in IODefinition becomes one V3 area whose Type is the rack's Type.
                foreach (Rack Rack in DataV2.IODefinition.Rack)
                {
                    Area area = new Area();
                    area.Type = Rack.Type;
                    area.CategoryGroup = new List<CategoryGroup>();

                    #region AreaConfiguration
                    // The area configuration group receives the name, comment, ruggedized,
                    // grouping, rack, future-extension, power-supply and accessory categories, in
                    // that order.
                    CategoryGroup categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_AREA_CONF;
                    categoryGroup.Category = new List<Category>();

                    Category category = new Category();
                    category.Name = CATEGORY_AREA_NAME;
                    // The category is added to the group before its fields are filled; the group
                    // holds the same object, so the fields added afterwards still appear.
                    categoryGroup.Category.Add(category);
                    category.Field = new List<Field>();

                    Field field = new Field();
                    field.Name = FIELD_AREA_NAME;
                    field.Value = Rack.Cabinet.Name;

                    category.Field.Add(field);

                    category = new Category();
                    category.Name = CATEGORY_COMMENT;
                    categoryGroup.Category.Add(category);
                    category.Field = new List<Field>();

                    field = new Field();
                    field.Name = FIELD_AREA_COMMENT;
                    field.Value = Rack.Cabinet.Comment;

                    category.Field.Add(field);

                    category = new Category();
                    category.Name = CATEGORY_RUGGEDIZED;
                    categoryGroup.Category.Add(category);
                    category.Field = new List<Field>();

                    field = new Field();
                    field.Name = FIELD_RUGGEDIZED;
                    // V2 has no ruggedized or grouping settings, so both are written as false in
                    // the text form false.ToString() produces.
                    field.Value = false.ToString();

                    category.Field.Add(field);

                    category = new Category();
                    category.Name = CATEGORY_GROUPMODULE_TYPE;
                    categoryGroup.Category.Add(category);
                    category.Field = new List<Field>();

                    field = new Field();
                    field.Name = FIELD_MODULE_GROUPED;
                    field.Value = false.ToString();

                    category.Field.Add(field);

                    category = new Category();
                    category.Name = CATEGORY_RACK_CONF;
                    category.Field = new List<Field>();
                    field = new Field();
                    field.Name = FIELD_MAIN_RACK_SELECTION;
                    // The main rack comes from the global V2 selection entry whose Type matches
                    // the area. For a rack of any other type, the field is added with no value
                    // set.
                    if (area.Type.Equals("Local"))
                    {
                        field.Value = StringTool.ConvertPartNumberToReference(DataV2.Selection.Racks.Rack.FirstOrDefault(p => p.Type.Equals("Local")).Selected);
                    }
                    else if (area.Type.Equals("Remote"))
                    {
                        field.Value = StringTool.ConvertPartNumberToReference(DataV2.Selection.Racks.Rack.FirstOrDefault(p => p.Type.Equals("Remote")).Selected);
                    }
                    category.Field.Add(field);

                    // The extended rack field is written only when the V2 rack has ExtendedRack
                    // set, using the single global Extended selection.
                    if (Rack.ExtendedRack)
                    {
                        field = new Field();
                        field.Name = FIELD_EXTENDED_RACK_SELECTION;
                        field.Value = StringTool.ConvertPartNumberToReference(DataV2.Selection.Racks.Rack.FirstOrDefault(p => p.Type.Equals("Extended")).Selected);
                        category.Field.Add(field);
                    }

                    categoryGroup.Category.Add(category);

                    category = new Category();
                    category.Name = CATEGORY_FUTURE_EXTENSIONS;
                    category.Field = new List<Field>();

                    field = new Field();
                    field.Name = FIELD_DIGITAL_CHANNEL_RESERVE;
                    // Percent signs are stripped from the channel reserves, so "20%" becomes "20";
                    // the slot count is copied as is.
                    field.Value = Rack.Spare.Dis_IO.Replace("%", "");
                    category.Field.Add(field);
                    field = new Field();
                    field.Name = FIELD_ANALOGIC_CHANNEL_RESERVE;
                    field.Value = Rack.Spare.Ana_IO.Replace("%", "");
                    category.Field.Add(field);
                    field = new Field();
                    field.Name = FIELD_GLOBAL_EMPTY_SLOT_RESERVE;
                    field.Value = Rack.Spare.Slots;
                    category.Field.Add(field);

                    categoryGroup.Category.Add(category);

                    //Power supplies
                    category = new Category();
                    category.Name = CATEGORY_POWERSUPPLY;
                    category.Field = new List<Field>();

                    field = new Field();
                    field.Name = FIELD_POWER_SUPPLY_PRODUCT_SELECTION;
                    // Every area receives the same power supply, taken from the single V2
                    // power-supply selection.
                    field.Value = StringTool.ConvertPartNumberToReference(DataV2.Selection.PowerSupply.Selected);
                    category.Field.Add(field);

                    categoryGroup.Category.Add(category);

                    //Accessories
                    category = new Category();
                    // The accessories category is added with no fields, so its Field stays null.
                    category.Name = CATEGORY_PREFERRED_ACCESSORIES;

                    categoryGroup.Category.Add(category);

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region DigitalDCInput
                    // Each I/O group is added to the area even when its V2 list is empty, unlike
                    // the expert groups further down, which appear only once they hold a module.
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_DIGITAL_DC_INPUT;
                    categoryGroup.Category = new List<Category>();

                    foreach (Input Input in Rack.Digital.DirectCurrent.Input)
                    {
						// A positive-logic input gets a category of its own; a negative-logic
						// input is merged into an existing one in the else branch.
						if(Input.NegativeLogic == false)
						{
							category = new Category();
							// The category follows the input's voltage text: 24 maps to the 24V DC
							// category, 48 to 48V, 125 to 125V, and any other value to an empty
							// name.
							category.Name = Input.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_24) ? CATEGORY_24V_DC_IN :
											Input.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_48) ? CATEGORY_48V_DC :
											Input.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_125) ? CATEGORY_125V_DC : "";
							category.Field = new List<Field>();

							field = new Field();
							// Every category written from V2 has automatic channel selection
							// turned off, with the V2 modules carried over as explicit entries.
							field.Name = FIELD_AUTO_SELECTION_CHANNEL;
							field.Value = false;
							category.Field.Add(field);

							category.Unit = UNIT_CHANNEL;
						}
						else
						{
							// The module joins the container of the first 24V input category
							// already added in this loop. This relies on the V3-to-V2 path
							// appending negative-logic entries after positive-logic ones.
							category = categoryGroup.Category.FirstOrDefault(p => p.Name.Equals(CATEGORY_24V_DC_IN));
						}

                        // For a negative-logic entry this appends a second module to the existing
                        // category's container instead of building a new category.
                        AddModuleInCategory(StringTool.ConvertPartNumberToReference(Input.Reference), Input.Text[0], ref category);

						if (Input.NegativeLogic == false)
						{
							categoryGroup.Category.Add(category);
						}
                    }

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region DigitalACInput
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_DIGITAL_AC_INPUT;
                    categoryGroup.Category = new List<Category>();

                    foreach (Input Input in Rack.Digital.AlternativeCurrent.Input)
                    {
                        category = new Category();
                        // Example: voltage 110 with IsIsolated true gives the isolated 110/115V
                        // category, voltage 220 gives the 220/230V category, and a voltage
                        // matching none gives an empty name.
                        category.Name = Input.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_24) ? CATEGORY_24V_AC :
                                        Input.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_48) ? CATEGORY_48V_AC :
                                        Input.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_110) ? (Input.IsIsolated ? CATEGORY_110_115V_AC_ISOLATED : CATEGORY_110_115V_AC) :
                                        Input.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_220) ? CATEGORY_220_230V_AC : "";
                        category.Field = new List<Field>();

                        field = new Field();
                        field.Name = FIELD_AUTO_SELECTION_CHANNEL;
                        field.Value = false;
                        category.Field.Add(field);

                        category.Unit = UNIT_CHANNEL;

                        AddModuleInCategory(StringTool.ConvertPartNumberToReference(Input.Reference), Input.Text[0], ref category);
						
                        categoryGroup.Category.Add(category);
                    }

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region DigitalTSInput
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_DIGITAL_TS_INPUT;
                    categoryGroup.Category = new List<Category>();

                    foreach (Input Input in Rack.Digital.TimeStamp.Input)
                    {
                        category = new Category();
                        // Every time-stamp input goes to the one time-stamp category, so two
                        // entries give two categories with the same name.
                        category.Name = CATEGORY_24_125V_DC;
                        category.Field = new List<Field>();

                        field = new Field();
                        field.Name = FIELD_AUTO_SELECTION_CHANNEL;
                        field.Value = false;
                        category.Field.Add(field);

                        category.Unit = UNIT_CHANNEL;

                        AddModuleInCategory(StringTool.ConvertPartNumberToReference(Input.Reference), Input.Text[0], ref category);

                        categoryGroup.Category.Add(category);
                    }

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region DigitalDCOutput
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_DIGITAL_DC_OUTPUT;
                    categoryGroup.Category = new List<Category>();

                    foreach (Output Output in Rack.Digital.DirectCurrent.Output)
                    {
						if (Output.NegativeLogic == false)
						{
							category = new Category();
							// At 24V, a relay output goes to the relay category and any other
							// output to the plain output category; 125V always maps to the 125V
							// relay category; other voltages give an empty name.
							category.Name = Output.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_24) ? (Output.Relay ? CATEGORY_24V_DC_RELAY : CATEGORY_24V_DC_OUT) :
											Output.Voltage.Equals(Translations_EN.AutoConfiguration_VOLTAGE_125) ? CATEGORY_125V_DC_RELAY : "";
							category.Field = new List<Field>();

							field = new Field();
							field.Name = FIELD_AUTO_SELECTION_CHANNEL;
							field.Value = false;
							category.Field.Add(field);

							category.Unit = UNIT_CHANNEL;
						}
						else
						{
							// A negative-logic output is merged into the first plain 24V output
							// category, mirroring the input handling above.
							category = categoryGroup.Category.FirstOrDefault(p => p.Name.Equals(CATEGORY_24V_DC_OUT));
						}
                        
                        AddModuleInCategory(StringTool.ConvertPartNumberToReference(Output.Reference), Output.Text[0], ref category);

						if (Output.NegativeLogic == false)
						{
							categoryGroup.Category.Add(category);
						}
					}
					

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region DigitalACOutput
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_DIGITAL_AC_OUTPUT;
                    categoryGroup.Category = new List<Category>();

                    foreach (Output Output in Rack.Digital.AlternativeCurrent.Output)
                    {
                        category = new Category();
                        // Relay is checked before Triacs, so an output with both flags set goes to
                        // the relay category, and one with neither gets an empty name.
                        category.Name = Output.Relay ? CATEGORY_RELAY_AC :
                                        Output.Triacs ? CATEGORY_TRIACS_AC : "";
                        category.Field = new List<Field>();

                        field = new Field();
                        field.Name = FIELD_AUTO_SELECTION_CHANNEL;
                        field.Value = false;
                        category.Field.Add(field);

                        category.Unit = UNIT_CHANNEL;

                        AddModuleInCategory(StringTool.ConvertPartNumberToReference(Output.Reference), Output.Text[0], ref category);
						
                        categoryGroup.Category.Add(category);
                    }

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region AnalogInput
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_ANALOG_INPUT;
                    categoryGroup.Category = new List<Category>();

                    foreach (Input Input in Rack.Analogic.Input)
                    {
                        category = new Category();
                        // Example: an input with HartDevice and IsIsolated both true lands in the
                        // HART category, because HartDevice is tested first; an input with only
                        // IsIsolated true lands in the isolated current/voltage category.
                        category.Name = Input.HartDevice == true ? CATEGORY_ANA_HART_INPUT :
                                       Input.HasThermocouple == true ? CATEGORY_ANA_THERMOCOUPLE_INPUT :
                                       Input.IsIsolated == true ? CATEGORY_ANA_CV_ISOLATED_INPUT :
                                       CATEGORY_ANA_CV_INPUT;
                        category.Field = new List<Field>();

                        field = new Field();
                        field.Name = FIELD_AUTO_SELECTION_CHANNEL;
                        field.Value = false;
                        category.Field.Add(field);

                        category.Unit = UNIT_CHANNEL;

                        AddModuleInCategory(StringTool.ConvertPartNumberToReference(Input.Reference), Input.Text[0], ref category);

                        categoryGroup.Category.Add(category);
                    }

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region AnalogOutput
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CATEGORYGROUP_ANALOG_OUTPUT;
                    categoryGroup.Category = new List<Category>();

                    foreach (Output Output in Rack.Analogic.Output)
                    {
                        category = new Category();
                        // HART is again checked first, then isolation; an output with neither flag
                        // goes to the non-isolated current/voltage category.
                        category.Name = Output.HartDevice == true ? CATEGORY_ANA_HART_OUTPUT :
                                        Output.IsIsolated == true ? CATEGORY_ANA_CV_ISOLATED_OUTPUT :
                                        CATEGORY_ANA_CV_OUTPUT;
                        category.Field = new List<Field>();

                        field = new Field();
                        field.Name = FIELD_AUTO_SELECTION_CHANNEL;
                        field.Value = false;
                        category.Field.Add(field);

                        category.Unit = UNIT_CHANNEL;

                        AddModuleInCategory(StringTool.ConvertPartNumberToReference(Output.Reference), Output.Text[0], ref category);

                        categoryGroup.Category.Add(category);
                    }

                    area.CategoryGroup.Add(categoryGroup);
                    #endregion

                    #region CountingInput

                    // The two counter calls share one group and one category. The first match
                    // creates the group and category and adds the group to the area; a later call
                    // finds both and appends its module to the same container. The SSI call then
                    // adds its own category to that group.
                    AddExpertModuleInCategoryGroup(BMXEHC0200, CATEGORYGROUP_COUNTING_INPUT, CATEGORY_SPEED_COUNTER, UNIT_CHANNEL, area, Rack.Modules.Counting);
					AddExpertModuleInCategoryGroup(BMXEHC0800, CATEGORYGROUP_COUNTING_INPUT, CATEGORY_SPEED_COUNTER, UNIT_CHANNEL, area, Rack.Modules.Counting);
					AddExpertModuleInCategoryGroup(BMXEAE0300, CATEGORYGROUP_COUNTING_INPUT, CATEGORY_SSI_ENCODER, UNIT_CHANNEL, area, Rack.Modules.Counting);

                    #endregion

                    #region MotionModule

                    // Motion, third-party, Ethernet and communication categories use the module
                    // unit, while the counting categories above use the channel unit.
                    AddExpertModuleInCategoryGroup(BMXMSP0200, CATEGORYGROUP_MOTION_MODULE, CATEGORY_PULSETRAIN, UNIT_MODULE, area, Rack.Modules.Motion);

                    #endregion

					#region Third Party Module
					AddExpertModuleInCategoryGroup(PMESWT0100, CATEGORYGROUP_THIRDPART_MODULE, CATEGORY_WEIGHING, UNIT_MODULE, area, Rack.Modules.ThirdParty);
					#endregion

					#region Ethernet Module
					AddExpertModuleInCategoryGroup(BMXNOE0100, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMXNOE0100, UNIT_MODULE, area, Rack.Modules.Ethernet);
                    AddExpertModuleInCategoryGroup(BMXNOE0110, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMXNOE0110, UNIT_MODULE, area, Rack.Modules.Ethernet);
                    AddExpertModuleInCategoryGroup(BMENOC0301, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMENOC0301, UNIT_MODULE, area, Rack.Modules.Ethernet);
                    AddExpertModuleInCategoryGroup(BMENOC0311, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMENOC0311, UNIT_MODULE, area, Rack.Modules.Ethernet);
					AddExpertModuleInCategoryGroup(BMXNOC0402, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMXNOC0401, UNIT_MODULE, area, Rack.Modules.Ethernet);
					AddExpertModuleInCategoryGroup(BMXNOR0200, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMXNOR0200, UNIT_MODULE, area, Rack.Modules.Ethernet);
					AddExpertModuleInCategoryGroup(BMXNRP0200, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMXNRP0200, UNIT_MODULE, area, Rack.Modules.Ethernet);
					AddExpertModuleInCategoryGroup(BMXNRP0201, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_BMXNRP0201, UNIT_MODULE, area, Rack.Modules.Ethernet);
					AddExpertModuleInCategoryGroup(PMXNOW0300, CATEGORYGROUP_ETHERNET_MODULE, CATEGORY_PMWNOW0300, UNIT_MODULE, area, Rack.Modules.Ethernet);
					#endregion

					#region Communication Module
					// Communication modules go to the Other group, each in its own category.
					AddExpertModuleInCategoryGroup(BMXEIA0100, CATEGORYGROUP_OTHER_MODULE, CATEGORY_ASI, UNIT_MODULE, area, Rack.Modules.Communication);
					AddExpertModuleInCategoryGroup(BMXNOM0200, CATEGORYGROUP_OTHER_MODULE, CATEGORY_MODBUS, UNIT_MODULE, area, Rack.Modules.Communication);

					#endregion

					DataV3.AreaDefinition.Area.Add(area);
                }
                #endregion

                // The assembled V3 document is translated into the control unit model; an
                // exception during translation also lands in the catch below and gives null.
                ControlUnitConfigurationModel oControlUnitConfigurationModel = LegacyAutomaticConfigurationModel.TranslateAutoConfigurationV3ToControlUnit(DataV3);

                result = true;

                return oControlUnitConfigurationModel;

            }

            catch (Exception e)
            {
                ApplicationContext.Logger.Error(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Overwrites the Extended and Remote entries of a V2 rack-selection list from one area's
        /// rack category: the area's extended rack field goes to the Extended entry and its main
        /// rack field to the Remote entry. Both entries must already be in the list, which is
        /// changed in place.
        /// </summary>
        public static void Convert_Remote_Rack_For_V3_Generation(IAreaConfiguration areaModel, ref List<Rack> SelectedRacksV2)
		{
			Rack rack = SelectedRacksV2.FirstOrDefault(r => r.Type.Equals("Extended"));
			IFieldConfigurationModel modelRack = areaModel.GetCategory(ControlUnitConfigurationConverters.CATEGORY_RACK_CONF).GetField(ControlUnitConfigurationConverters.FIELD_EXTENDED_RACK_SELECTION);
			// The reference is converted to a part number, as in the other V3-to-V2 rack
			// selections.
			rack.Selected = StringTool.ConvertReferenceToPartNumber(((IProductPackageField)modelRack).Value.Reference);

			rack = SelectedRacksV2.FirstOrDefault(r => r.Type.Equals("Remote"));
			modelRack = areaModel.GetCategory(ControlUnitConfigurationConverters.CATEGORY_RACK_CONF).GetField(ControlUnitConfigurationConverters.FIELD_MAIN_RACK_SELECTION);
			rack.Selected = StringTool.ConvertReferenceToPartNumber(((IProductPackageField)modelRack).Value.Reference);
		}

		/// <summary>
		/// Appends one module to the category's ModuleContainer field, creating the Field list and
		/// the container when they are absent. Repeated calls on the same category collect modules
		/// in one container, which is how negative-logic entries and the two counter modules share
		/// a category.
		/// </summary>
		private static void AddModuleInCategory(string Ref, string Value, ref Category newCategory)
        {            
            Module module = new Module();
            module.Ref = Ref;
            int nb = 0;
            // A value such as "12" gives 12; text that does not parse leaves module.Value at its
            // default instead of failing.
            if (Int32.TryParse(Value, out nb))
            {
                module.Value = nb;
            }

            if (newCategory.Field == null)
            {
                newCategory.Field = new List<Field>();
            }

            Field field = null;
            try
            {
                field = newCategory.Field.FirstOrDefault(p => p.Name.Equals(FIELD_MODULE_CONTAINER));
            }
            catch { }

            // The container is created once per category, carrying its own Modules list, so later
            // calls find it and append to it.
            if (field == null)
            {
                field = new Field();
                field.Name = FIELD_MODULE_CONTAINER;
                field.Modules = new List<Module>();

                newCategory.Field.Add(field);
            }

            field.Modules.Add(module);
        }

        /// <summary>
        /// Adds the V2 expert entry whose reference matches Ref as a module in the named category
        /// of the named group. It creates the category and group only when needed and attaches new
        /// ones only once they hold content. Nothing is added when ExpertList has no match, and any
        /// exception is swallowed, leaving the area as far as it got.
        /// </summary>
        private static void AddExpertModuleInCategoryGroup(string Ref,
                                                              string CategoryGroupName,
                                                              string CategoryName,
                                                              string  Unit,
                                                              Area Area,
                                                              List<Expert> ExpertList)
        {
            try
            {
                bool categoryGroupMustBeAdded = false;

                CategoryGroup categoryGroup = null;
                try
                {
                    // An existing group, for example one created by an earlier call for another
                    // counter module, is reused so that related categories stay together.
                    categoryGroup = Area.CategoryGroup.FirstOrDefault(p => p.Name.Equals(CategoryGroupName));
                }
                catch { }

                if (categoryGroup == null)
                {
                    categoryGroup = new CategoryGroup();
                    categoryGroup.Name = CategoryGroupName;
                    categoryGroup.Category = new List<Category>();

                    categoryGroupMustBeAdded = true;
                }

                bool categoryMustBeAdded = false;

                Category category = null;
                try
                {
                    category = categoryGroup.Category.FirstOrDefault(p => p.Name.Equals(CategoryName));
                }
                catch { }

                Expert foundExpert = null;

                try
                {
                    // Each V2 part number is converted back to a reference before comparing,
                    // because Ref is given in V3 reference form.
                    foundExpert = ExpertList.FirstOrDefault(e => StringTool.ConvertPartNumberToReference(e.Reference).Equals(Ref));
                }
                catch { }

                // A new category is built only when a matching expert exists, so an absent module
                // never leaves an empty category behind.
                if (category == null && foundExpert != null)
                {
                    category = new Category();
                    category.Name = CategoryName;
                    category.Field = new List<Field>();
                    Field field = new Field();
                    field.Name = FIELD_AUTO_SELECTION_CHANNEL;
                    field.Value = false;
                    category.Field.Add(field);

                    category.Unit = Unit;

                    categoryMustBeAdded = true;
                }

                Expert expert = null;

                try
                {
                    expert = ExpertList.FirstOrDefault(p => StringTool.ConvertPartNumberToReference(p.Reference).Equals(Ref));
                }
                catch { }

                // The expert's Value text becomes the module value; for counting modules this is
                // the module count computed on the way to V2.
                if (expert != null)
                {
                    AddModuleInCategory(StringTool.ConvertPartNumberToReference(expert.Reference), expert.Value, ref category);
                }

                // A newly built category always holds the auto-selection field, so the Count check
                // passes whenever one was built. The group is then added to the area only if it
                // gained at least one category.
                if (categoryMustBeAdded == true && category != null && category.Field != null && category.Field.Count > 0)
                {
                    categoryGroup.Category.Add(category);
                }

                if (categoryGroupMustBeAdded == true && categoryGroup != null && categoryGroup.Category != null && categoryGroup.Category.Count > 0)
                {
                    Area.CategoryGroup.Add(categoryGroup);
                }

            }
            catch { }
        }

		/// <summary>
		/// Reads a category's module container and appends one V2 Expert for the entry whose
		/// reference equals Ref. The quantity is copied straight into Value; unlike the counting
		/// modules, it is not divided by channels.
		/// </summary>
		private static void AddExpertInRackV2(ICategoryConfiguration	oCategory,
																	List<Expert>			ExpertList,
																	String						Ref,
																	String Designation													
																	)
		{
			IFieldConfigurationModel			localField = null;
			IProductPackage						productPackage;

			try
			{
				// A container lookup that throws leaves localField null, so the category
				// contributes no entry.
				localField = oCategory.GetField(FIELD_MODULE_CONTAINER);
			}
			catch { }

			if (localField != null)
			{
				try
				{
					productPackage = ((IFieldValue<IEnumerable<IPackageField<IProductPackage>>>)((IProductPackageListField)localField)).Value.FirstOrDefault(ch => (((IFieldValue<IProductPackage>)ch).Value).Object.Reference.Equals(Ref)).Value;
					if(productPackage != null)
					{
						Expert module = new Expert();
						module.Designation	= Designation;
						module.Reference	= StringTool.ConvertReferenceToPartNumber(productPackage.Object.Reference);
						// Example: a package with quantity 2 gives Value "2".
						module.Value		= productPackage.Quantity.ToString();

						ExpertList.Add(module);
					}
					
				}
				catch (Exception ex)
				{
					// Errors while reading the container are logged and leave ExpertList as it
					// was, so the caller's rack conversion continues.
					ApplicationContext.Logger.Error(ex.Message);
				}
			}
		}
	}
}
