/*
 * Serves a catalog of configuration metamodels and builds new configuration areas from them. Field
 * associations and the area, category group, category and field metamodels are loaded on demand
 * through GenericCatalog.Engine queries, then cached in the private fields at the end. Initialize
 * builds a template control unit that holds one fully populated area per area metamodel. Each
 * template area is filled from the field associations, runs its data queries, records its field
 * dependencies and gets default values. CreateArea later duplicates a template area and relinks
 * its dependent fields to a target control unit, so Initialize must run before CreateArea. The
 * many string constants are keys and query templates for callers.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Ancestry.Daisy.Program;
    using AutoConfiguration;
    using AutoConfiguration.MetaModel;
    using Interface.AutoConfiguration;
    using Interface.AutoConfiguration.Area;
    using Interface.AutoConfiguration.Category;
    using Interface.AutoConfiguration.CategoryGroup;
    using Interface.AutoConfiguration.Field;
    using Interface.AutoConfiguration.Metamodel;
    using Interface.Product.Module;
    using Utilities.Application;

    /// <summary>
    /// A catalog derived from RootCatalog whose template areas are built once per instance by
    /// Initialize and then duplicated on demand by CreateArea.
    /// </summary>
    public class PACCatalog : RootCatalog
    {
        #region Refonte
        public const string CATALOG_NAME = "PACCatalog";
        #endregion

        /// <summary>
        /// Holds one template area per area metamodel after Initialize. It stays null until then,
        /// so calling CreateArea before Initialize fails with a NullReferenceException when it
        /// reads Areas.
        /// </summary>
        private IControlUnitConfiguration _templateControlUnit;
        public const string LOCAL_AREA_NAME = "Local";
        public const string REMOTE_AREA_NAME = "Remote";
        public const string DISTRIBUTED_AREA_NAME = "Distributed";

        public const string NOM_MODULE = "BMXNOM0200";

        #region CPU
        public const string CPU_FAMILY_M340 = "M340";
        public const string CPU_FAMILY_M580 = "M580";
        #endregion

        #region Bus
        public const string BUS_M340 = "XBusMicro Basic";
        public const string BUS_M580 = "XBusM580";

        public const string BUS_RIO = "BusRIODIO";
        public const string BUS_STB = "BusDistributed";
        #endregion

        #region Area configuration
        public const string GROUP_KEY_AREA_CONFIGURATION = "AreaConfiguration";
        public const string GROUP_KEY_CPU_CONFIGURATION = "CpuConfiguration";

        #region Standard

        public const string CATEGORY_KEY_AREA_NAME = "Name";
        public const string CATEGORY_KEY_AREA_COMMENT = "Comment";
        public const string CATEGORY_KEY_RACK = "Rack";
        public const string CATEGORY_KEY_POWER_SUPPLY = "PowerSupply";
        public const string CATEGORY_KEY_CPU_SELECTION = "CpuSelection";
        public const string CATEGORY_KEY_HSBY_LINK = "HotStandBy";
        public const string CATEGORY_KEY_RUGGEDIZED = "Ruggedized";
        public const string CATEGORY_KEY_EXTENSIONS = "FutureExtension";

        #endregion

        #region Specials
        public const string CATEGORY_KEY_ETHERNET_SWITCH_1PORT = "EthernetSwitch1Port";
        public const string CATEGORY_KEY_ETHERNET_SWITCH_1PORT_FACTORY_CAST = "EthernetSwitch1PortFactoryCast";
        public const string CATEGORY_KEY_ETHERNET_SWITCH_3PORT = "EthernetSwitch3Ports";
        public const string CATEGORY_KEY_ETHERNET_SWITCH_3PORT_FACTORY_CAST = "EthernetSwitch3PortsFactoryCast";
        public const string CATEGORY_KEY_ETHERNET_SWITCH_4PORTS = "EthernetSwitch4Ports";
        public const string CATEGORY_KEY_ETHERNET_RTU_MODULE = "EthernetRTUModule";
        public const string CATEGORY_KEY_ASI_INTERFACE = "ASIInterface";
        public const string CATEGORY_KEY_MODBUS_SERIAL_LINK = "MODBUSSerialLink";
        public const string CATEGORY_KEY_CANOPEN_INTERFACE = "CANOPENInterface";
        public const string CATEGORY_KEY_WIRING = "Wiring";
        #endregion

        #region Local Digital IO
        public const string CATEGORY_KEY_INPUT_24VDC = "Input24VDC";
        public const string CATEGORY_KEY_INPUT_24VDC_MIXED = "Mixed24VDC";
        public const string CATEGORY_KEY_INPUT_48VDC = "Input48VDC";
        public const string CATEGORY_KEY_INPUT_125VDC = "Input125VDC";
        public const string CATEGORY_KEY_INPUT_24VAC = "Input24VAC";
        public const string CATEGORY_KEY_INPUT_48VAC = "Input48VAC";
        public const string CATEGORY_KEY_INPUT_110_115VAC = "Input110/115VAC";
        public const string CATEGORY_KEY_INPUT_110_115VAC_ISOLATED = "Input110/115VACIsolated";
        public const string CATEGORY_KEY_INPUT_220_230VAC = "Input220/230VAC";
        public const string CATEGORY_KEY_INPUT_24_125VDC_TiMESTAMP = "Input24/125VDCTimeStamp";

        public const string CATEGORY_KEY_OUTPUT_24VDC = "Output24VDC";
        public const string CATEGORY_KEY_OUTPUT_24VDC_RELAY = "Output24VDCRelay";
        public const string CATEGORY_KEY_OUTPUT_125VDC_RELAY = "Output125VDCRelay";
        public const string CATEGORY_KEY_OUTPUT_24_240VAC_RELAY = "Output24/240VACRelay";
        public const string CATEGORY_KEY_OUTPUT_110_240VAC_TRIAC = "Output110/240VACTriac";

        /// <summary>
        /// Groups all fifteen digital input and output category keys declared above, so callers can
        /// test whether a category key is a digital one.
        /// </summary>
        public static readonly string[] DIGITAL_IO_CATEGORY_KEYS =
		{
			CATEGORY_KEY_INPUT_24VDC,
			CATEGORY_KEY_INPUT_24VDC_MIXED,
			CATEGORY_KEY_INPUT_48VDC,
            CATEGORY_KEY_INPUT_125VDC,
            CATEGORY_KEY_INPUT_24_125VDC_TiMESTAMP,
			CATEGORY_KEY_OUTPUT_24VDC,
            CATEGORY_KEY_OUTPUT_24VDC_RELAY,
			CATEGORY_KEY_OUTPUT_125VDC_RELAY,
            CATEGORY_KEY_INPUT_24VAC,
            CATEGORY_KEY_INPUT_48VAC,
            CATEGORY_KEY_INPUT_110_115VAC,
            CATEGORY_KEY_INPUT_110_115VAC_ISOLATED,
            CATEGORY_KEY_INPUT_220_230VAC,
            CATEGORY_KEY_OUTPUT_24_240VAC_RELAY,
            CATEGORY_KEY_OUTPUT_110_240VAC_TRIAC
		};
        #endregion

        #region Local Analogic IO
        public const string CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_NOT_ISOLATED = "InputCurrentVoltageNotIsolated";
        public const string CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_NOT_ISOLATED_MIXED = "InputCurrentVoltageNotIsolatedMixed";
        public const string CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_ISOLATED = "InputCurrentVoltageIsolated";
        public const string CATEGORY_KEY_INPUT_THERMOCOUPLE = "InputThermocouple";
        public const string CATEGORY_KEY_INPUT_CURRENT_HART = "InputCurrentHart";

        public const string CATEGORY_KEY_OUTPUT_CURRENT_VOLTAGE_NOT_ISOLATED = "OutputCurrentVoltageNotIsolated";
        public const string CATEGORY_KEY_OUTPUT_CURRENT_VOLTAGE_ISOLATED = "OutputCurrentVoltageIsolated";
        public const string CATEGORY_KEY_OUTPUT_CURRENT_HART = "OutputCurrentHart";

        /// <summary>
        /// Holds only the three current/voltage input keys. Thermocouple, HART and every analog
        /// output key are not members, so membership tests on this array do not match them.
        /// </summary>
        public static readonly string[] ANALOGIC_IO_CATEGORY_KEYS =
		{
			CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_NOT_ISOLATED,
            CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_NOT_ISOLATED_MIXED,
            CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_ISOLATED,
		};
        #endregion

        #region Distributed

        public const int MAX_EXTENDED_DROP_FOR_REMOTE_AREA = 1;

        #endregion

        /// <summary>
        /// Holds the six Ethernet switch and RTU module keys. The other special categories (AS-i,
        /// Modbus serial, CANopen, wiring) are not members.
        /// </summary>
        public static readonly string[] SPECIAL_ETHERNET_CATEGORY_KEYS =
		{
			CATEGORY_KEY_ETHERNET_SWITCH_1PORT,
			CATEGORY_KEY_ETHERNET_SWITCH_1PORT_FACTORY_CAST,
			CATEGORY_KEY_ETHERNET_SWITCH_3PORT,
			CATEGORY_KEY_ETHERNET_SWITCH_3PORT_FACTORY_CAST,
			CATEGORY_KEY_ETHERNET_SWITCH_4PORTS,
			CATEGORY_KEY_ETHERNET_RTU_MODULE
		};

        #endregion

        /// <summary>
        /// Loads nothing. The metamodel caches and the template control unit stay null until first
        /// requested or until Initialize runs.
        /// </summary>
        public PACCatalog()
        {
            IsInitialized = false;
        }

        #region Fields key
        public const string CATEGORY_KEY_MAX_NUMBER_DEVICES = "MaxNumberDevices";

        public const string CATEGORY_KEY_TYPE_MODBUS_GATEWAY_COMMUNICATION_MODULE = "MODBUS_GATEWAY_COMMUNICATION_MODULE";
        public const string CATEGORY_KEY_TYPE_ETHERNET_COMMUNICATION_MODULE = "ETHERNET_COMMUNICATION_MODULE";

        public const string CATEGORY_KEY_IS_MODBUS = "IsModbus";
        public const string CATEGORY_KEY_IS_IO_SCANNING = "IsIOScanning";
        public const string FIELD_KEY_IS_VISIBLE = "IsVisible";
        public const string FIELD_KEY_CPU = "CPU";
        public const string FIELD_KEY_CRA = "CRA";
        public const string FIELD_KEY_HSBY_LINK = "HsbyLink";

        public const string FIELD_KEY_CAN_CREATE_REMOTE_AREA = "CanCreateRemoteArea";

        public const string FIELD_KEY_AREA_NAME = "Name";
        public const string FIELD_KEY_AREA_COMMENT = "Comment";
        public const string FIELD_KEY_RUGGEDIZED = "IsRuggedized";
        public const string FIELD_KEY_IS_ETHERNET_RACK = "IsEthernetRack";
        public const string FIELD_KEY_DIGITAL_CHANNEL_RESERVE = "DigitalChannelReserve";
        public const string FIELD_KEY_ANALOGIC_CHANNEL_RESERVE = "AnalogicChannelReserve";
        public const string FIELD_KEY_AUTOMATIC_GENERATION_PROFILE = "AutomaticGenerationProfile";
        public const string FIELD_KEY_IO_MODULE_KIND = "IOModuleKind";
        public const string FIELD_KEY_GLOBAL_CHANNEL_COUNT = "GlobalChannelCount";
        public const string FIELD_KEY_CHANNEL_COUNT_LIST = "ChannelCountList";
        public const string FIELD_KEY_MODULE_COUNT_LIST = "ModuleCountList";
        public const string FIELD_KEY_CHANNEL_COUNT_LIST_PER_SEGMENT = "ChannelPackageSegmentList";
        public const string FIELD_KEY_AUTOMATIC_CHANNEL_PACKAGE_SEGMENT_LIST = "AutomaticChannelPackageSegmentList";
        public const string FIELD_KEY_CAN_OPEN_CHANNEL_PACKAGE_SEGMENT_LIST = "CanOpenChannelPackageSegmentList";
        public const string FIELD_KEY_CHANNEL_COUNT = "ChannelCount";
        public const string FIELD_KEY_MODULE_COUNT = "ModuleCount";
        public const string FIELD_KEY_NETWORK_INTERFACE_TYPE = "NetworkInterfaceType";
        public const string FIELD_KEY_MODULE_COUNT_LIST_PER_SEGMENT = "ModuleCountListPerSegment";
        public const string FIELD_KEY_NO_EXTENDED_RACK = "NoExtendedRack";
        public const string FIELD_KEY_MAIN_RACK = "MainRack";
        public const string FIELD_KEY_MINIMUM_RACK_NUMBER = "MinimumRackNumber";
        public const string FIELD_KEY_EXTENDED_RACK = "ExtendedRack";
        public const string FIELD_KEY_CABLE_LENGTH = "CableLengthPerSegment";
        public const string FIELD_KEY_POWER_SUPPLY_PRODUCT = "PowerSupplyProduct";
        public const string FIELD_KEY_POWER_SUPPLY_KIND = "PowerSupplyKind";
        public const string FIELD_KEY_PRODUCT_PROFILE = "ProductProfile";
        #endregion

        #region Property
        public const string PROPERTY_MAXIMUM_ETHERNET_MODULES = "MaxEthernetModules";
        public const string PROPERTY_MAXIMUM_ASI_MODULES = "MaxInRackASIModules";
        public const string PROPERTY_MAXIMUM_DIGITAL_CHANNELS = "MaxDigitalIO";
        public const string PROPERTY_MAXIMUM_ANALOGIC_CHANNELS = "MaxAnalogicIO";
        public const string PROPERTY_MAXIMUM_REMOTE_CHANNELS = "MaxRemoteIOModules";
        #endregion

        #region Other Property
        public const string PROPERTY_MAXIMUM_CHANNELS_PER_ISLAND = "MaximumChannelPerIsland";
        public const string PROPERTY_UNITY_COMPATIBILITY = "UnityCompatibility";
        public const string PROPERTY_HAS_RUGGEDIZED_EQUIVALENT = "HasRuggedizedEquivalent";
        public const string PROPERTY_AVAILABLE_ACCESSORIES_QUERY = "AvailableAccessoriesQuery";
        public const string PROPERTY_AVAILABLE_OPTIONS_QUERY = "AvailableOptionsQuery";
        public const string PROPERTY_REPLACEMENT_PRODUCTS_QUERY = "ReplacementProductsQuery";

        public const string PROPERTY_BOOLEAN_YES = "yes";
        public const string PROPERTY_BOOLEAN_NO = "no";
        #endregion

        #region Generation Scenario
        public const string AUTOMATIC_GENERATION_SCENARIO = "Automatic";
        public const string MANUAL_GENERATION_SCENARIO = "Manual";
        public const string LOW_COST_GENERATION_SCENARIO = "Low-Cost";
        #endregion

        #region STB Power supply Kind
        public const string STB_POWER_SUPPLY_KIND_BASIC = "Basic PDM";
        public const string STB_POWER_SUPPLY_KIND_STANDARD = "Standard PDM";
        #endregion 

        #region CPU Module Type
        public const string CPU_MODULE_TYPE = "CPU_MODULE";
        #endregion

        #region Queries

        /// <summary>
        /// Query template whose {0} is filled by String.Format in GetSTBModuleFromType. The value
        /// is inserted as is, so a type "X" yields a WHERE clause ending in "= X".
        /// </summary>
        public static readonly string GET_STB_MODULES_FROM_TYPE =
            "Get " + GenericCatalog.IDENTIFIER_STB_MODULE + " list WHERE " + GenericCatalog.IDENTIFIER_TYPE + " = {0}";

        public static readonly string GET_MXX_MODULES_FROM_TYPE =
            "Get " + GenericCatalog.IDENTIFIER_MXX_MODULE + " list WHERE " + GenericCatalog.IDENTIFIER_TYPE + " = {0}";

        /// <summary>
        /// Has the CPU module type written in directly, so it has no placeholder and is passed to
        /// the engine unformatted.
        /// </summary>
        public static readonly string GET_ALL_CPU =
            "Get " + GenericCatalog.IDENTIFIER_MXX_MODULE + " list WHERE " + GenericCatalog.IDENTIFIER_TYPE + " = " + CPU_MODULE_TYPE;
        #endregion
        /// <summary>
        /// Formats the type into the query template and runs it on the shared engine, with this
        /// catalog passed as the second argument of Execute.
        /// </summary>
        public List<ISTBModule> GetSTBModuleFromType(string type)
        {
            return GenericCatalog.Engine.Execute<ISTBModule>(String.Format(GET_STB_MODULES_FROM_TYPE, type), this);
        }
        /// <summary>
        /// Does not use a query string. It filters products through the inherited
        /// GetProductsFromFieldName on the type identifier field, then casts each match to
        /// IMXXModule. Cast throws InvalidCastException if any element does not implement that
        /// interface.
        /// </summary>
        public List<IMXXModule> GetMXXModuleFromType(string type)
        {
            var result = GetProductsFromFieldName<Product.Module.MXXModule>(GenericCatalog.IDENTIFIER_TYPE, type);
            return result.Cast<IMXXModule>().ToList();
        }
        public List<IMXXModule> GetAllCPUs()
        {
            return GenericCatalog.Engine.Execute<IMXXModule>(GET_ALL_CPU, this);
        }

        /// <summary>
        /// Set to true only at the very end of Initialize. If Initialize throws partway, it stays
        /// false and the next call reruns everything, including base.Initialize and a new template
        /// control unit.
        /// </summary>
        public bool IsInitialized
        {
            get;
            private set;
        }

        public override void Initialize()
        {
            // Makes repeated calls no-ops once a full initialization has succeeded.
            if (IsInitialized)
                return;

            // Base initialization runs before any metamodel query below is sent through
            // GenericCatalog.Engine.
            base.Initialize();

            _templateControlUnit = CreateControlUnit();
            // Materializes the area metamodels so the loop iterates a fixed list.
            var areaDefinitions = GetAreaMetaModels().ToList();
            foreach (var areaDefinition in areaDefinitions)
                CreateTemplateArea(areaDefinition, _templateControlUnit);

            // Runs as a separate pass after every template area exists. UpdateAreaDependentFields
            // falls back to the control unit's shared fields for associations missing from an
            // area, and any area's fill step may register such shared fields. Resolving inside the
            // first loop could miss fields shared by areas created later.
            foreach (var area in _templateControlUnit.Areas)
                UpdateAreaDependentFields(area, _templateControlUnit, true);

	
            IsInitialized = true;
        }

        /// <summary>
        /// Runs the query on the first call and returns the cached sequence afterwards. If the
        /// engine returns null, the query is repeated on the next call.
        /// </summary>
        public IEnumerable<FieldAssociation> GetFieldAssociations()
        {
            if (_fieldAssociations == null) _fieldAssociations = GenericCatalog.Engine.Execute<FieldAssociation>(GenericCatalog.GET_ALL_FIELD_ASSOCIATIONS, this);
            return _fieldAssociations;
        }

        /// <summary>
        /// Finds the association matching all four names. It throws ArgumentException both when
        /// more than one definition matches and when none does.
        /// </summary>
        public FieldAssociation GetFieldAssociationFrom(string areaTypeName, string categoryGroupName, string categoryName, string fieldName)
        {
            FieldAssociation fieldAssociation = null;

            try
            {
                // SingleOrDefault throws when two associations share all four names. The catch
                // below turns that into a logged ArgumentException.
                fieldAssociation = GetFieldAssociations().SingleOrDefault(
                    item =>
                        item.Area == areaTypeName && item.CategoryGroup == categoryGroupName &&
                        item.Category == categoryName && item.Field == fieldName);
            }
            catch
            {
                string exMessage = "Multiple identical definition for area name {0}, category group name {1}, category name {2}, field name {3}";

                exMessage = string.Format(exMessage, areaTypeName, categoryGroupName, categoryName, fieldName);

                ApplicationContext.Logger.Error(exMessage);
                throw new ArgumentException(exMessage);
            }

            // A missing association is reported by an ArgumentException that, unlike the duplicate
            // case, is not logged.
            if (fieldAssociation != null) return fieldAssociation;

            string message =
                "The field association [{0}.{1}.{2}.{3}] is not defined by the catalog.";

            throw new ArgumentException(string.Format(message, areaTypeName, categoryGroupName, categoryName, fieldName));
        }

        /// <summary>
        /// Same lazy cache pattern as GetFieldAssociations, here for area metamodels.
        /// </summary>
        public IEnumerable<AreaMetaModel> GetAreaMetaModels()
        {
            if (_areaMetaModels == null) _areaMetaModels = GenericCatalog.Engine.Execute<AreaMetaModel>(GenericCatalog.GET_ALL_AREA_META_MODEL, this);
            return _areaMetaModels;
        }

        /// <summary>
        /// Uses FirstOrDefault, so when two area metamodels share a name the first one wins. An
        /// unknown name throws ArgumentException naming the areaTypeName parameter.
        /// </summary>
        public AreaMetaModel GetAreaMetaModelFrom(string areaTypeName)
        {
            var areaModel = GetAreaMetaModels().FirstOrDefault(area => area.Name == areaTypeName);

            if (areaModel == null)
                throw new ArgumentException(string.Format("The area type \"{0}\" is not defined by the catalog.", areaTypeName), "areaTypeName");

            return areaModel;
        }

        public IEnumerable<CategoryGroupMetaModel> GetCategoryGroupMetaModels()
        {
            if (_categoryGroupMetaModels == null) _categoryGroupMetaModels = GenericCatalog.Engine.Execute<CategoryGroupMetaModel>(GenericCatalog.GET_ALL_CATEGORY_GROUP_META_MODEL, this);
            return _categoryGroupMetaModels;
        }

        /// <summary>
        /// First match by name wins. An unknown group name throws ArgumentException.
        /// </summary>
        public CategoryGroupMetaModel GetCategoryGroupMetaModelFrom(string categoryGroupName)
        {
            var categoryGroupModel = GetCategoryGroupMetaModels().FirstOrDefault(categoryGroup => categoryGroup.Name == categoryGroupName);

            if (categoryGroupModel == null)
                throw new ArgumentException(string.Format("The category group \"{0}\" is not defined by the catalog.", categoryGroupName), "categoryGroupName");

            return categoryGroupModel;
        }

        public IEnumerable<CategoryMetaModel> GetCategoryMetaModels()
        {
            if (_categoryMetaModels == null) _categoryMetaModels = GenericCatalog.Engine.Execute<CategoryMetaModel>(GenericCatalog.GET_ALL_CATEGORY_META_MODEL, this);
            return _categoryMetaModels;
        }

        /// <summary>
        /// A category must match both the name and an area listed in its Areas, so the same
        /// category name can resolve to different metamodels per area. Example: "Rack" requested
        /// for an area not in that metamodel's Areas throws ArgumentException, even if "Rack"
        /// exists for another area.
        /// </summary>
        public CategoryMetaModel GetCategoryMetaModelFrom(string areaName, string categoryName)
        {
            var categoryModel = GetCategoryMetaModels().FirstOrDefault(category => category.Name == categoryName && category.Areas.Contains(areaName));

            if (categoryModel == null)
                throw new ArgumentException(string.Format("The category \"{0}\" is not defined by the catalog for the area \"{1}\".", categoryName, areaName), "categoryName");

            return categoryModel;
        }

        public IEnumerable<FieldMetaModel> GetFieldMetaModels()
        {
            if (_fieldMetaModels == null) _fieldMetaModels = GenericCatalog.Engine.Execute<FieldMetaModel>(GenericCatalog.GET_ALL_FIELD_META_MODEL, this);
            return _fieldMetaModels;
        }

        /// <summary>
        /// Unlike the other lookups, this uses SingleOrDefault. Two field metamodels with the same
        /// name raise InvalidOperationException, which is not caught here, and an unknown name
        /// raises ArgumentException.
        /// </summary>
        public FieldMetaModel GetFieldMetaModelFrom(string fieldName)
        {
            var fieldModel = GetFieldMetaModels().SingleOrDefault(field => field.Name == fieldName);

            if (fieldModel == null)
                throw new ArgumentException(string.Format("The field \"{0}\" is not defined by the catalog.", fieldName), "fieldName");

            return fieldModel;
        }

        /// <summary>
        /// Each call returns a new control unit model. Initialize uses one as the holder of the
        /// template areas.
        /// </summary>
        public IControlUnitConfiguration CreateControlUnit()
        {
            return new ControlUnitConfigurationModel(false);
        }

        /// <summary>
        /// Use the specified type of area to construct a new area based on the predefined backward mappings, along with the given selected product.
        /// </summary>
        /// <param name="areaTypeName">The name of the area type to construct (Area_Local_STB | Area_Local_RIO | Area_Local_TSXETZ...).</param>
        /// <param name="controlUnit">The owner control unit.</param>
        /// <returns>The newly created area.</returns>
        public IAreaConfiguration CreateArea(string areaTypeName, IControlUnitConfiguration controlUnit)
        {
            // The assert exists only in debug builds. In release builds a null name goes on to the
            // lookup, which throws ArgumentException unless some template area has a null name.
            Debug.Assert(areaTypeName != null);

            // SingleOrDefault throws InvalidOperationException if two template areas carry the
            // same name.
            IAreaConfiguration templateArea = _templateControlUnit.Areas.SingleOrDefault(item => item.Name == areaTypeName);

            if (templateArea == null) throw new ArgumentException(String.Format("Unknown area type \"{0}\"", areaTypeName));

            // The caller receives the result of Duplicate, not the template area itself.
            IAreaConfiguration result = templateArea.Duplicate();
            // Relinks each field's UsedFields against the target control unit's shared fields and
            // reapplies data query results, filtering and visibility. This method does not add the
            // area to controlUnit; the caller does that.
            UpdateAreaDependentFields(result, controlUnit, true);
            return result;
        }

        /// <summary>
        /// Builds one template area in a fixed order. Fields must exist before queries run and
        /// dependencies are read. Defaults are applied again after the dependency pass. The area is
        /// added to the control unit last, with false as AddArea's second argument.
        /// </summary>
        private void CreateTemplateArea(IAreaDefinition areaMetaModel, IControlUnitConfiguration controlUnitConfiguration)
        {
            var area = areaMetaModel.Duplicate();

            FillAreaFromFullFieldAssociationList(area, controlUnitConfiguration);

            ExecuteDataQueries(area);
            ExtractFieldDependencies(area, controlUnitConfiguration);
            GetDefaultValue(area);

            controlUnitConfiguration.AddArea(area, false);
        }

        /// <summary>
        /// For each association naming this area, finds or creates the matching category group,
        /// category and field, then links their change delegates. A missing metamodel makes the
        /// lookups throw ArgumentException, which stops the fill partway through.
        /// </summary>
        public void FillAreaFromFullFieldAssociationList(IAreaConfiguration area, IControlUnitConfiguration controlUnitConfiguration)
        {
            var fieldAssociations = GetFieldAssociations().Where(association => association.Area == area.Name);

            foreach (FieldAssociation fieldAssociation in fieldAssociations)
            {
                var groupMetaModel = GetCategoryGroupMetaModelFrom(fieldAssociation.CategoryGroup);
                var categoryMetaModel = GetCategoryMetaModelFrom(fieldAssociation.Area, fieldAssociation.Category);
                var fieldMetaModel = GetFieldMetaModelFrom(fieldAssociation.Field);

                // An existing group is reused, so all associations in one group end up under a
                // single group instance. SingleOrDefault throws if the area already holds two
                // groups with that name.
                var categoryGroup = area.CategoryGroups.SingleOrDefault(item => item.Name == groupMetaModel.Name);
                if (categoryGroup == null)
                {
                    categoryGroup = groupMetaModel.Duplicate();
                    area.AddCategoryGroup(categoryGroup);
                }

                // The delegates are reassigned on every pass, even for reused groups. This chains
                // notifications from field to category to group to area.
                categoryGroup.FieldAddedDelegate = area.FieldAddedDelegate;
                categoryGroup.FieldChangedDelegate = area.InternalFieldChangedDelegate;

                var category = categoryGroup.Categories.SingleOrDefault(item => item.Name == categoryMetaModel.Name);
                if (category == null)
                {
                    category = categoryMetaModel.Duplicate();
                    categoryGroup.AddCategory(category);
                }

                category.FieldAddedDelegate = categoryGroup.FieldAddedDelegate;
                category.FieldChangedDelegate = categoryGroup.InternalFieldChangedDelegate;

                IFieldConfigurationModel field = null;
                // If the category already has a field with this name, it is kept as is. No new
                // field is created and its default is not reapplied.
                if (!category.TryGetField(fieldMetaModel.Name, out field))
                {
                    // The metamodel is attached to the association before Duplicate, which
                    // receives the association as its argument.
                    fieldAssociation.MetaModel = fieldMetaModel;

                    field = fieldMetaModel.Duplicate(fieldAssociation);
                    category.AddField(field);
                    field.ApplyDefaultValue();
                }

                // A shared association registers its field on the control unit, whether that field
                // was just created or already existed. Later lookups from other areas find it
                // there.
                if (fieldAssociation.IsShared)
                {
                    controlUnitConfiguration.AddSharedField(field);
                }

                // Reassigned on every pass, so a reused field also reports its changes through its
                // category.
                field.ChangedDelegate = category.InternalFieldChangedDelegate;
            }
        }

        /// <summary>
        /// A null area is ignored. UpdateAreaDependentFields later passes each association's
        /// DataQueryResult to its field's OnDataQueryExecuted.
        /// </summary>
        public void ExecuteDataQueries(IAreaConfiguration area)
        {
            if (area == null) return;
            foreach (var field in area.Fields.Values)
            {
                field.ExecuteDataQuery();
            }
        }

        public void ExtractFieldDependencies(IAreaConfiguration area, IControlUnitConfiguration controlUnitConfiguration)
        {
            // The bundle gives Filter and UpdateVisibility every association the area can use: its
            // own fields plus the control unit's shared fields. It also sets an
            // ExtractAssociationsOnly flag.
            var context = new ContextBundle();

            var distAssociations = controlUnitConfiguration.SharedFields.Select(f => f.Association);
            context["UsedInputAssociationList"] = area.Fields.Keys.Union(distAssociations).Distinct().ToList();
            context["ExtractAssociationsOnly"] = true;

            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                // Runs with the extraction context and true as the second argument. The loop below
                // then reads each association's UsedFieldAssociations list.
                field.Filter(context, true);
                field.UpdateVisibility(context, true);
            }

            // The map is replaced on every call, so entries from an earlier extraction do not
            // survive.
            area.FieldAssociationDependencies = new Dictionary<IFieldAssociation, List<IFieldAssociation>>();
            foreach (IFieldAssociation fieldAssociation in area.Fields.Keys)
            {
                if (!area.FieldAssociationDependencies.ContainsKey(fieldAssociation))
                    area.FieldAssociationDependencies[fieldAssociation] = new List<IFieldAssociation>();

                // Null entries are removed and logged before sorting. The OrderBy below reads
                // Count on each entry and would throw NullReferenceException on a null.
                bool anyNull = fieldAssociation.UsedFieldAssociations.Any(f => f == null);
                if (anyNull)
                {
                    fieldAssociation.UsedFieldAssociations.RemoveAll(f => f == null);
                    ApplicationContext.Logger.Error($"In field {fieldAssociation.Field}, a dependent field has been desactivated");                    
                }

                // Sorts a field's dependencies by how many associations each of them uses, fewest
                // first. Example: if A uses B (0 dependencies) and C (2), the list becomes B, C.
                // Ties keep their order because OrderBy is stable.
                fieldAssociation.UsedFieldAssociations =
                    fieldAssociation.UsedFieldAssociations.OrderBy(f => f.UsedFieldAssociations.Count).ToList();
                // Keys come from area.Fields and the map is new, so each association gets exactly
                // one list, filled once.
                area.FieldAssociationDependencies[fieldAssociation].AddRange(fieldAssociation.UsedFieldAssociations);
            }

        }

        /// <summary>
        /// Applies the default value to every field in the area, including those that already
        /// received one when they were created during the fill.
        /// </summary>
        public void GetDefaultValue(IAreaConfiguration area)
        {
            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                field.ApplyDefaultValue();
            }
        }
 
        /// <summary>
        /// Rebuilds the links between the area's fields in three steps. First each field's
        /// UsedFields is resolved, then the reverse map of who uses each field is built, and
        /// finally, if executeFilter is true, query results, filtering and visibility are replayed.
        /// </summary>
        public void UpdateAreaDependentFields(IAreaConfiguration area, IControlUnitConfiguration controlUnitConfiguration,
                                              bool executeFilter = false)
        {
            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                    // A new list on each call drops any links the field held before, such as links
                    // to the template's fields in a duplicated area.
                    field.UsedFields = new List<IFieldConfigurationModel>();
                    foreach (IFieldAssociation fieldAssociation in field.Association.UsedFieldAssociations)
                    {
                        // An association is looked for in the area's own fields first, then among
                        // the control unit's shared fields. If neither has it, FirstOrDefault adds
                        // null to UsedFields.
                        field.UsedFields.Add(
                            !area.Fields.ContainsKey(fieldAssociation)
                                ? controlUnitConfiguration.SharedFields.FirstOrDefault(f => f.Association == fieldAssociation)
                                : area.Fields[fieldAssociation]);
                    }

            }
            var fieldDependencies = new Dictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>>();
            // The keys come from ExtractFieldDependencies. An association with no matching field
            // in this area is skipped.
            foreach (var fieldAssociation in area.FieldAssociationDependencies.Keys)
            {
                var field = area.Fields.Values.FirstOrDefault(f => f.Association == fieldAssociation);
                if(field!=null)
                fieldDependencies[field] = area.Fields.Values.Where(f => f.UsedFields.Contains(field)).OrderBy(f => f.UsedFields.Count).ToList();
            }
            area.FieldDependencies = fieldDependencies;

            // Without executeFilter, only the links are rebuilt and no filtering or visibility
            // update happens.
            if (!executeFilter) return;

            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                // The stored query result on the association is handed to the field instead of
                // running ExecuteDataQuery again.
                if (field.Association.DataQueryResult != null)
                    field.OnDataQueryExecuted(field.Association.DataQueryResult);

                // Unlike the extraction pass, these calls get a null context and false as the
                // second argument.
                field.Filter(null, false);
                field.UpdateVisibility(null, false);
            }

        }

        #region Attributes

        /// <summary>
        /// Each cache is filled on first request and kept for the life of the instance. Null means
        /// not yet loaded.
        /// </summary>
        private IEnumerable<FieldAssociation> _fieldAssociations = null;

        private IEnumerable<AreaMetaModel> _areaMetaModels = null;
        
        private IEnumerable<CategoryGroupMetaModel> _categoryGroupMetaModels = null;

        private IEnumerable<CategoryMetaModel> _categoryMetaModels = null;

        private IEnumerable<FieldMetaModel> _fieldMetaModels = null;
        #endregion

    }
}
