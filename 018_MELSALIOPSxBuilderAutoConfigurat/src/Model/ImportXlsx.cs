/*
 * Builds a ControlUnitConfigurationModel from an Excel workbook opened through SLDocument.
 * ImportXlsxFile reads a version and three selection strings from the hidden sheet into static
 * fields, then imports the Local & Remote sheet and then the Distributed sheet; if either step
 * fails it returns null, so no partial model is handed back. Each area sits in a block of columns,
 * and the block exists when row 1 of its first column is non-empty. For every block an area is
 * created from the PACCatalog, added to the control unit, and then filled by scanning category
 * rows until column 1 is empty or holds EOF. The selection strings and the CPU_M580 flag are
 * static, so each import overwrites the values left by the one before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ConfigurationBuilder;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Catalog;


namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    public class ImportXLSX
    {
        public const string PAC_CATALOG_NAME = "PACCatalog";

        #region SHEET AND rows / cols INDEXES

        /// <summary>
        /// Sheet names must match the workbook's tab names exactly, because worksheets are selected
        /// by name.
        /// </summary>
        private const string SHEET_HIDDENDATA = "HiddenData";
        private const string SHEET_LOCALREMOTE = "Local & Remote";
        private const string SHEET_DISTRIBUTED = "Distributed";

        private const string AREA_DISTRIBUTED = "Distributed";
        private const string MODULE_DESIGNATION_SPEED_COUNTER = "Speed counter";

        private const string POWER_SUPPLY_HIGH_ALTERNATIVE = "VAC -";
        private const string POWER_SUPPLY_HIGH_DIRECT = "VDC -";
        private const string POWER_SUPPLY_HIGH_POWER_ENDING = "- High power";
        private const string POWER_SUPPLY_BASIC_PDM = "- High power";
        /// <summary>
        /// Matched as a substring of the CPU reference read from the Local &amp; Remote sheet; any
        /// reference containing it sets CPU_M580.
        /// </summary>
        private const string CPU_M580_FAMILLY = "P58";
               

        #region Constants for Unit
        private const string VOLTAGE_24VDC = "24 V DC";
        private const string VOLTAGE_48VDC = "48 V DC";
        private const string VOLTAGE_125VDC = "125 V DC";
        private const string VOLTAGE_24_125VDC = "24..125 V DC";
        private const string VOLTAGE_24VAC = "24 V AC";
        private const string VOLTAGE_48VAC = "48 V AC";
        private const string VOLTAGE_110VAC = "110 V AC";
        private const string VOLTAGE_115VAC = "115 V AC";
        private const string VOLTAGE_220VAC = "220 V AC";
        private const string VOLTAGE_24_240VAC = "24..240 V AC";
        private const string VOLTAGE_110_240VAC = "110..240 V AC";
        private const string UNIT_LABEL_CHANNEL = "channel";
        private const string UNIT_LABEL_MODULE = "module";
        private const string UNIT_LABEL_DEVICE = "device";
        private const string UNIT_LABEL_DEV = "dev.";
        private const string NEGATIVE_LOGIQUE = "(negative)";
        private const string FREQUENCY = "KHz)";
        private const string BASIC = "Basic";
        private const string STANDARD = "Standard";
        private const string ISOLATED = "isolated";
        private const string HART = "Hart";
        private const string HART_TOLERANT = "Hart tolerant";
        private const string SHORT_BASIC = "Bas.";
        private const string SHORT_STANDARD = "Std.";           
        private const string YES = "yes";
        private const string NO = "no";
        #endregion

        #region Local specifications indexes
        /// <summary>
        /// Local and remote area n starts at column 5 + (n-1)*4: area 1 at column 5 (the local
        /// area), area 2 at column 9, area 3 at column 13, and so on.
        /// </summary>
        private const int LOCAL_COLUMN_FIRST = 5;
        private const int LOCAL_COLUMN_SIZE = 4; /* Each area is 4 columns */
        private const int LOCAL_ROW_GROUP_AREA_CONFIGURATION = 6;
        private const int LOCAL_ROW_AREA_NAME = 7;
        private const int LOCAL_ROW_AREA_COMMENT = 8;
        private const int LOCAL_ROW_RUGGEDIZED = 9;
        private const int LOCAL_ROW_GROUPMODULE_TYPE = 10;
        private const int LOCAL_ROW_RACK_CONFIGURATION = 12;
        private const int LOCAL_ROW_FUTURE_EXTENSIONS = 16;  
        private const int LOCAL_ROW_POWER_SUPPLY_CONF = 19;
        private const int LOCAL_ROW_PREFERED_ACCESSORIES = 22;
        private const int LOCAL_ROW_GROUP_DIGITAL_DC_INPUT = 24;
        private const int LOCAL_ROW_DIGITAL_DC_INPUT = 25;
        private const int LOCAL_ROW_DIGITAL_AC_INPUT = 33;
        private const int LOCAL_ROW_DIGITAL_TS_INPUT = 39;
        private const int LOCAL_ROW_DIGITAL_DC_OUTPUT = 41;
        private const int LOCAL_ROW_DIGITAL_AC_OUTPUT = 51;
        private const int LOCAL_ROW_ANALOG_INPUT = 56;
        private const int LOCAL_ROW_ANALOG_OUTPUT = 65;
        private const int LOCAL_ROW_COUNTING = 71;
        private const int LOCAL_ROW_MOTION = 77;
        private const int LOCAL_ROW_THIRDPART = 83;
        private const int LOCAL_ROW_ETHERNET = 89;
        private const int LOCAL_ROW_OTHER = 95;

        private const int LOCAL_NB_MODULES_DIGITAL_24VDC_IN = 4;
        private const int LOCAL_NB_MODULES_DIGITAL_48VDC_IN = 1;
        private const int LOCAL_NB_MODULES_DIGITAL_125VDC_IN = 1;
        private const int LOCAL_NB_MODULES_DIGITAL_24VDC_OUT = 4;
        private const int LOCAL_NB_MODULES_DIGITAL_24VDC_RELAY_OUT = 2;
        private const int LOCAL_NB_MODULES_DIGITAL_125VDC_OUT = 1;
        private const int LOCAL_NB_MODULES_DIGITAL_24_240VAC_OUT = 2;
        private const int LOCAL_NB_MODULES_ETHERNET = 9;
        private const int LOCAL_NB_MODULES_OTHER = 2;

        #endregion

        #region Distributed indexes

        private const int DISTRIBUTED_COLUMN_CATEGORYKEY = 3;
        private const int DISTRIBUTED_COLUMN_FIRST = 5;
        /// <summary>
        /// Distributed area n starts at column 5 + (n-1)*16, so area 1 is at column 5 and area 2 at
        /// column 21.
        /// </summary>
        private const int DISTRIBUTED_COLUMN_SIZE = 16;   /*Each AREA is 16 COLUMNS*/

        private const int DISTRIBUTED_ROW_AREA_NAME = 7;
        private const int DISTRIBUTED_ROW_AREA_COMMENT = 8;
        private const int DISTRIBUTED_ROW_NETWORK_INTERFACE = 9;
        private const int DISTRIBUTED_ROW_FUTURE_EXTENSIONS = 10;
        private const int DISTRIBUTED_ROW_POWER_SUPPLY_CONF = 12;
        private const int DISTRIBUTED_ROW_CABLE_LENGTH_CONF = 15;
        private const int DISTRIBUTED_ROW_PREFERED_ACCESSORIES = 17;
        private const int DISTRIBUTED_ROW_GROUP_DIGITAL_DC_INPUT = 19;
        private const int DISTRIBUTED_ROW_DIGITAL_DC_INPUT = 20;
        private const int DISTRIBUTED_ROW_DIGITAL_AC_INPUT = 29;
        private const int DISTRIBUTED_ROW_DIGITAL_DC_OUTPUT = 34;
        private const int DISTRIBUTED_ROW_DIGITAL_AC_OUTPUT = 46;
        private const int DISTRIBUTED_ROW_ANALOG_INPUT = 50;
        private const int DISTRIBUTED_ROW_ANALOG_OUTPUT = 65;
        private const int DISTRIBUTED_ROW_COUNTING = 77;
        private const int DISTRIBUTED_ROW_MOTOR_CTRL = 80;
        private const int DISTRIBUTED_ROW_CANOPEN = 85; 
        private const int DISTRIBUTED_ROW_TESYSU_MOTOR_STARTER = 82;
        private const int DISTRIBUTED_COLUMN_NETWORK_INTERFACE = 15;

        private const int DISTRIBUTED_NB_MODULES_DIGITAL_24VDC_IN = 6;
        private const int DISTRIBUTED_NB_MODULES_DIGITAL_24VDC_OUT = 7;
        private const int DISTRIBUTED_NB_MODULES_DIGITAL_24VDC_RELAY_OUT = 2;
        private const int DISTRIBUTED_NB_MODULES_DIGITAL_110_220VAC_TRIAC_OUT = 2;
        private const int DISTRIBUTED_NB_MODULES_ANALOG_CURR_VOLT_IN = 9;
        private const int DISTRIBUTED_NB_MODULES_ANALOG_CURR_VOLT_OUT = 8;
        private const int DISTRIBUTED_NB_MAX_SEGMENT = 7;

        #endregion


        #region Optionals flags bits

        /// <summary>
        /// Each flag is a distinct power of two, so several can be OR-ed into the ushort Options
        /// argument of NewModule; for example, ANALOG_VOLTAGE | ANALOG_ISOLATED gives 5.
        /// </summary>
        private const ushort ANALOG_VOLTAGE = 1;
        private const ushort ANALOG_CURRENT = 2;
        private const ushort ANALOG_ISOLATED = 4;
        private const ushort ANALOG_THERMOCPL = 8;
        private const ushort ANALOG_HART = 16;
        private const ushort DIGITAL_RELAY = 32;
        private const ushort DIGITAL_TRIACS = 64;
        private const ushort OPTION_NO = 0;
        private const ushort OPTION_OUTPUT_CURRENT = 256;
        private const ushort OPTION_ISSUPPORTING_115 = 512;
        private const ushort OPTION_ISSUPPORTING_220 = 1024;
        private const ushort OPTION_ANALOG_TYPE = 2048;
        private const ushort OPTION_IS_HART = 4096;
        private const ushort OPTION_IS_ISOLATED = 8192;
        private const string OPTION_VOLTAGE_115VAC = "115";
        private const string OPTION_VOLTAGE_220VAC = "230";


        #endregion

        private const string SLOTS = " slots";

        #region Category's constants

        const string CATEGORY_CANOPEN = "CANOPENInterface";

        #endregion

        /// <summary>
        /// A cell in column 1 holding this text ends the category scan of an area, just as an empty
        /// cell does.
        /// </summary>
        const string EOF = "EOF";

        /// <summary>
        /// Filled from the hidden sheet at the start of each import and kept in static fields, so
        /// they last until the next import replaces them.
        /// </summary>
        static string AutoChannelSelection = "";
        static string ManuChannelSelection = "";
        static string BasicSelection = "";

        /// <summary>
        /// Set from the CPU reference each time the Local &amp; Remote sheet is imported.
        /// </summary>
        static bool CPU_M580 = false;


        #endregion

        /// <summary>
        /// A format pattern whose {0} placeholder is filled with a product reference.
        /// </summary>
        public static readonly string GET_PRODUCTS_WHERE_REFERENCE = "Get all products WHERE Reference = {0}";

        /// <summary>
        /// Opening the file is the only step guarded here: a failure is logged and null is returned
        /// before any model is created. Later failures are handled inside the two area importers,
        /// which report them by returning false.
        /// </summary>
        public static ControlUnitConfigurationModel ImportXlsxFile(string fileName) {

            ControlUnitConfigurationModel newControlUnitConfigurationModel = null;
            SLDocument excelFile = null;

            try {
                excelFile = new SLDocument(fileName);
            } catch (Exception ex) {
                ApplicationContext.Logger.Error("AutoConfigurationOldModel::ImportXlsxFile - Error on open XLS document : " + ex.Message);
                return null;
            }

            newControlUnitConfigurationModel = new ControlUnitConfigurationModel(false);

            // Fixed cells on the hidden sheet: L2 holds the version, J12 and J13 the automatic and
            // manual channel selection texts, and C12 the basic selection text.
            excelFile.SelectWorksheet(SHEET_HIDDENDATA);
            newControlUnitConfigurationModel.Version = excelFile.GetCellValueAsString("L2");
            AutoChannelSelection = excelFile.GetCellValueAsString("J12");
            ManuChannelSelection = excelFile.GetCellValueAsString("J13");
            BasicSelection = excelFile.GetCellValueAsString("C12");


            // Local and remote areas are imported before distributed ones, so they are added to
            // the control unit first.
            if (!ImportLocalAndRemoteAreas(excelFile, ref newControlUnitConfigurationModel))
                return null;

            if (!ImportDistributedAreas(excelFile, ref newControlUnitConfigurationModel))
                return null;


            return newControlUnitConfigurationModel;

        }


        /// <summary>
        /// Returns true when the sheet has been walked, including when it has no areas, and false
        /// after logging any exception. The area lookup throws when the catalog does not know the
        /// area type, and that exception is caught here.
        /// </summary>
        private static bool ImportLocalAndRemoteAreas(SLDocument excelFile, ref ControlUnitConfigurationModel controlUnit) {
            try {

                excelFile.SelectWorksheet(SHEET_LOCALREMOTE);
                // The CPU reference is read from row 11 of the first block before the empty-sheet
                // check, so CPU_M580 is updated even when no area follows.
                string cpuReference = excelFile.GetCellValueAsString(11, LOCAL_COLUMN_FIRST);
                CPU_M580 = cpuReference.Contains(CPU_M580_FAMILLY);

                int indexColumnArea = 1;

                // Row 1 of column 5 being empty means the sheet defines no area; that counts as
                // success.
                if (excelFile.GetCellValueAsString(1, LOCAL_COLUMN_FIRST).Length == 0)
                    return true;

                int arIndex = LOCAL_COLUMN_FIRST + (indexColumnArea - 1) * LOCAL_COLUMN_SIZE;
                while (excelFile.GetCellValueAsString(1, arIndex).Length != 0) {
                   

                    // Only the first column block is the local area; every later block is a remote
                    // area.
                    string areaTypeName = indexColumnArea == 1 ? GlobalData.AREA_TYPE_LOCAL : GlobalData.AREA_TYPE_REMOTE;
                    AreaMetaModel areaType = CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom(areaTypeName);
                    if (null == areaType)
                        throw new InvalidOperationException("Unknown area type");

                    // Each area is a fresh copy of the catalog's template area, so changes to it do not
                    // touch the catalog entry.
                    IAreaConfiguration newArea = CatalogManager.Instance.GetCatalog<PACCatalog>().CreateArea(areaTypeName, controlUnit);
                    // If AddArea refuses the area, the block is skipped and the loop still moves
                    // on to the next column block, so one rejected area does not stop the import.
                    if (controlUnit.AddArea(newArea,true)) {
                        // The control unit holds its CPU in the local area's CPU field: set once that area is in.
                        if (indexColumnArea == 1)
                            controlUnit.CPUReference = cpuReference;

                        newArea.AreaName = ImportAreaConfiguration(newArea, excelFile, arIndex, WorkSheet: SHEET_LOCALREMOTE);
                        int indexRow = LOCAL_ROW_GROUP_DIGITAL_DC_INPUT;

                        string category_key = excelFile.GetCellValueAsString(indexRow, 1);
                        // The scan starts at row 24. For example, when column 1 of row 24 holds a
                        // group key, indexRow becomes 25 and ImportCategories reads categories
                        // from there. It leaves indexRow on the next group row, and the loop stops
                        // at an empty cell or EOF.
                        while (category_key.Length > 0 && !category_key.Equals(EOF)) {
                            indexRow++;
                            ImportCategories(newArea, excelFile, arIndex, ref indexRow, WorkSheet: SHEET_LOCALREMOTE);
                            category_key = excelFile.GetCellValueAsString(indexRow, 1);
                        }

                        indexColumnArea++;
                        arIndex = LOCAL_COLUMN_FIRST + (indexColumnArea - 1) * LOCAL_COLUMN_SIZE;
                    } else {
                        indexColumnArea++;
                        arIndex = LOCAL_COLUMN_FIRST + (indexColumnArea - 1) * LOCAL_COLUMN_SIZE;
                    }
                }

                return true;
            } catch (Exception ex) {

                ApplicationContext.Logger.Error("AutoConfigurationOldModel::ImportLocalAndRemoteAreas - Error catched : " + ex.Message);

            }
            return false;
        }

        /// <summary>
        /// Walks column 2 from indexRow and calls ImportCategory once per non-empty key. Progress
        /// depends on ImportCategory moving indexRow forward by ref past the rows it consumes. An
        /// exception is logged and not rethrown, so the caller carries on from wherever indexRow
        /// stopped.
        /// </summary>
        private static void ImportCategories(IAreaConfiguration areaModel, SLDocument excelFile, int indexColumnArea, ref int indexRow, string WorkSheet = SHEET_LOCALREMOTE) {
            try {
                string categoryKey = excelFile.GetCellValueAsString(indexRow, 2);

                // Reset for each group, and passed by ref so it can be cleared after the first
                // category of the group.
                bool firstCategory = true;

                while (categoryKey.Length > 0) {
                    ImportCategory(areaModel, excelFile, indexColumnArea, ref indexRow, ref firstCategory, WorkSheet);
                    categoryKey = excelFile.GetCellValueAsString(indexRow, 2);
                }

            } catch (Exception ex) {

                ApplicationContext.Logger.Error("AutoConfigurationOldModel::ImportLocalAndRemoteAreas - Error catched : " + ex.Message);

            }
        }

        private static void ImportCategory(IAreaConfiguration areaModel, SLDocument excelFile, int indexColumnArea, ref int indexRow, ref bool firstCategory, string WorkSheet = SHEET_LOCALREMOTE)
        {
           
          
        }

        private static string ImportAreaConfiguration(IAreaConfiguration areaModel, SLDocument excelFile, int indexColumnArea, bool Distributed = false, string WorkSheet = SHEET_LOCALREMOTE) {

            return "";

        }

        private static void ImportRackConfiguration(IAreaConfiguration areaModel, SLDocument excelFile, int indexColumnArea) {
            
        }

        private static void ImportPowerSupplyConfiguration(IAreaConfiguration areaModel, SLDocument excelFile, int indexColumnArea, string WorkSheet) {
           
        }

        private static void ImportInterSegmentCableConfiguration (IAreaConfiguration areaModel, SLDocument excelFile, int indexColumnArea) {
           
        }

        /// <summary>
        /// Follows the same pattern as ImportLocalAndRemoteAreas, but every block is a Distributed
        /// area, blocks are 16 columns wide and the category scan starts at row 19. The column
        /// advances whether or not AddArea accepts the area.
        /// </summary>
        private static bool ImportDistributedAreas(SLDocument excelFile, ref ControlUnitConfigurationModel controlUnit) {
            try {

                excelFile.SelectWorksheet(SHEET_DISTRIBUTED);

                int indexColumnArea = 1;

                if (excelFile.GetCellValueAsString(1, LOCAL_COLUMN_FIRST).Length == 0)
                    return true;

                int arIndex = LOCAL_COLUMN_FIRST + (indexColumnArea - 1) * DISTRIBUTED_COLUMN_SIZE;
                while (excelFile.GetCellValueAsString(1, arIndex).Length != 0) {

                    AreaMetaModel areaType = CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom(AREA_DISTRIBUTED);
                    if (null == areaType)
                        throw new InvalidOperationException("Unknown area type");

                    IAreaConfiguration newArea = CatalogManager.Instance.GetCatalog<PACCatalog>().CreateArea(AREA_DISTRIBUTED, controlUnit);
                    if (controlUnit.AddArea(newArea,true)) {

                        // The true argument selects the distributed handling in
                        // ImportAreaConfiguration.
                        newArea.AreaName = ImportAreaConfiguration(newArea, excelFile, arIndex, true, WorkSheet: SHEET_DISTRIBUTED);
                        int indexRow = DISTRIBUTED_ROW_GROUP_DIGITAL_DC_INPUT;

                        string category_key = excelFile.GetCellValueAsString(indexRow, 1);
                        while (category_key.Length > 0 && !category_key.Equals(EOF)) {
                            indexRow++;
                            ImportCategories(newArea, excelFile, arIndex, ref indexRow, WorkSheet: SHEET_DISTRIBUTED);
                            category_key = excelFile.GetCellValueAsString(indexRow, 1);
                        }
                    }

                    indexColumnArea++;
                    arIndex = LOCAL_COLUMN_FIRST + (indexColumnArea - 1) * DISTRIBUTED_COLUMN_SIZE;
                }

                return true;
            } catch (Exception ex) {

                ApplicationContext.Logger.Error("AutoConfigurationOldModel::ImportDistributedAreas - Error catched : " + ex.Message);

            }
            return false;
        }
      
        private static void ImportFutureExtensions(IAreaConfiguration areaModel, SLDocument excelFile, int indexStartRow, int indexColumnArea, string WorkSheet ) {

           
        }
       
        private static void ImportPreferedAccessories(IAreaConfiguration areaModel, SLDocument excelFile, int indexStartRow, int indexColumnArea, string WorkSheet) {

            
        }     
      
        /// <summary>
        /// The reference is read from the column after indexColumn. The count comes from
        /// indexColumn itself when NoShiftValue is set; otherwise it comes from indexColumn plus 2
        /// for segment 0, or plus indexSegment*2. For example, with indexColumn 5: reference in
        /// column 6, count in column 7 for segments 0 and 1, and column 11 for segment 3. On any
        /// exception the error is logged and null is returned, so callers must handle a null
        /// module.
        /// </summary>
        private static Module NewModule(SLDocument excelFile, int iRow, int indexColumn, string UnitLabel, ushort Options = OPTION_NO, bool NoShiftValue = false, int indexSegment = 0, bool Accessories = false) {
            try {
                Module newModule = new Module();
                newModule.Ref =  excelFile.GetCellValueAsString(iRow, indexColumn + 1);
                int toAdd = indexSegment == 0 ? 2 : indexSegment * 2;
                int columnIndex = indexColumn + (NoShiftValue ? 0 : toAdd);
                newModule.Value = excelFile.GetCellValueAsInt32(iRow, columnIndex);
                return newModule;
            } catch (Exception ex) {
                ApplicationContext.Logger.Error("AutoConfigurationOldModel::ImportPreferedAccessories - Error catched : " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Expands the short labels found in the sheet into full names: "Std." becomes "Standard"
        /// and "Bas." becomes "Basic".
        /// </summary>
        static readonly Dictionary<string, string> ConvertType = new Dictionary<string, string> { { SHORT_STANDARD, STANDARD }, { SHORT_BASIC, BASIC } };
        
    }
}
