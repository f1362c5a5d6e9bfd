/*
 * Catalog access for PAC hardware. It provides product lookups, lazily cached catalog meta-data,
 * and the building of control unit and area configurations from that meta-data. Product lookups
 * either format a query string and run it through Engine, or use the inherited field-name search.
 * Initialize builds one template area per area meta model inside a private template control unit.
 * Each template is filled from the field associations, its data queries are run, its field
 * dependencies are extracted, and its defaults are applied. After all templates exist, each area's
 * used fields are wired. CreateArea copies a template and rewires it against a caller's control
 * unit, so it can only run after Initialize has set _templateControlUnit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using Ancestry.Daisy.Program;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog
{
    /// <summary>
    /// Root catalog whose constants are the string keys used to address areas, category groups,
    /// categories, fields and product properties in the catalog data. Its meta-data lists are
    /// loaded once and then reused.
    /// </summary>
    public class PACCatalog : RootCatalog
    {
        #region Constants
        // ROOT NAME FROM DAISY FOLDER
        public const string CATALOG_NAME = "PACCatalog";

        // AREA NAMES
        public const string LOCAL_AREA_NAME = "Local";
        public const string REMOTE_AREA_NAME = "Remote";
        public const string DISTRIBUTED_AREA_NAME = "Distributed";

        // ORDER BY CONSTANT
        public static readonly string[] DIGITAL_IO_CATEGORY_KEYS = new string[]
        {
            "Input24VDC",
            "Mixed24VDC",
            "Input48VDC",
            "Input125VDC",
            "Input24/125VDCTimeStamp",
            "Output24VDC",
            "Output24VDCRelay",
            "Output125VDCRelay"
        };

        /// <summary>
        /// Each entry has the same value as one of the CATEGORY_KEY_ constants below, so a change
        /// to one of those key strings has to be repeated here.
        /// </summary>
        public static readonly string[] ANALOGIC_IO_CATEGORY_KEYS = new string[]
        {
            "Input24VAC",
            "Input48VAC",
            "Input110/115VAC",
            "Input110/115VACIsolated",
            "Input220/230VAC",
            "Output24/240VACRelay",
            "Output110/240VACTriac",
            "InputCurrentVoltageNotIsolated",
            "InputCurrentVoltageNotIsolatedMixed",
            "InputCurrentVoltageIsolated"
        };

        /// <summary>
        /// As with the other key arrays, every entry equals a CATEGORY_KEY_ETHERNET_ constant
        /// value, in the same order those constants are declared.
        /// </summary>
        public static readonly string[] SPECIAL_ETHERNET_CATEGORY_KEYS = new string[]
        {
            "EthernetSwitch1Port",
            "EthernetSwitch1PortFactoryCast",
            "EthernetSwitch3Ports",
            "EthernetSwitch3PortsFactoryCast",
            "EthernetSwitch4Ports", 
            "EthernetRTUModule"
        };

        // MODULE TYPES
        public const string CPU_MODULE_TYPE = "CPU_MODULE";

        // DYNAMIC QUERIES
        public static readonly string GET_STB_MODULES_FROM_TYPE = "Get " + GenericCatalog.IDENTIFIER_STB_MODULE + " list WHERE " + GenericCatalog.IDENTIFIER_TYPE + " = {0}";
        /// <summary>
        /// The {0} placeholder is filled by string.Format with the raw, unquoted type text. For
        /// example, "CPU_MODULE" yields "Get &lt;module identifier&gt; list WHERE &lt;type
        /// identifier&gt; = CPU_MODULE".
        /// </summary>
        public static readonly string GET_MXX_MODULES_FROM_TYPE = "Get " + GenericCatalog.IDENTIFIER_MXX_MODULE + " list WHERE " + GenericCatalog.IDENTIFIER_TYPE + " = {0}";
        /// <summary>
        /// Same query shape as the MXX template, but with CPU_MODULE_TYPE already substituted when
        /// the static fields are initialised, so it needs no formatting.
        /// </summary>
        public static readonly string GET_ALL_CPU = "Get " + GenericCatalog.IDENTIFIER_MXX_MODULE + " list WHERE " + GenericCatalog.IDENTIFIER_TYPE + " = " + CPU_MODULE_TYPE;

        // NOM MODULES
        public const string NOM_MODULE = "BMXNOM0200";

        // CPU FAMILIES
        public const string CPU_FAMILY_M340 = "M340";
        public const string CPU_FAMILY_M580 = "M580";

        // BUS
        public const string BUS_M340 = "XBusMicro Basic";
        public const string BUS_M580 = "XBusM580";
        public const string BUS_RIO = "BusRIODIO";
        public const string BUS_STB = "BusDistributed";

        // GROUP KEYS
        public const string GROUP_KEY_AREA_CONFIGURATION = "AreaConfiguration";
        public const string GROUP_KEY_CPU_CONFIGURATION = "CpuConfiguration";

        // CATEGORY KEYS
        public const string CATEGORY_KEY_AREA_NAME = "Name";
        public const string CATEGORY_KEY_AREA_COMMENT = "Comment";
        public const string CATEGORY_KEY_RACK = "Rack";
        public const string CATEGORY_KEY_POWER_SUPPLY = "PowerSupply";
        public const string CATEGORY_KEY_CPU_SELECTION = "CpuSelection";
        public const string CATEGORY_KEY_HSBY_LINK = "HotStandBy";
        public const string CATEGORY_KEY_RUGGEDIZED = "Ruggedized";
        public const string CATEGORY_KEY_EXTENSIONS = "FutureExtension";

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

        public const string CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_NOT_ISOLATED = "InputCurrentVoltageNotIsolated";
        public const string CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_NOT_ISOLATED_MIXED = "InputCurrentVoltageNotIsolatedMixed";
        public const string CATEGORY_KEY_INPUT_CURRENT_VOLTAGE_ISOLATED = "InputCurrentVoltageIsolated";
        public const string CATEGORY_KEY_INPUT_THERMOCOUPLE = "InputThermocouple";
        public const string CATEGORY_KEY_INPUT_CURRENT_HART = "InputCurrentHart";

        public const string CATEGORY_KEY_OUTPUT_CURRENT_VOLTAGE_NOT_ISOLATED = "OutputCurrentVoltageNotIsolated";
        public const string CATEGORY_KEY_OUTPUT_CURRENT_VOLTAGE_ISOLATED = "OutputCurrentVoltageIsolated";
        public const string CATEGORY_KEY_OUTPUT_CURRENT_HART = "OutputCurrentHart";

        public const int MAX_EXTENDED_DROP_FOR_REMOTE_AREA = 1;

        public const string CATEGORY_KEY_MAX_NUMBER_DEVICES = "MaxNumberDevices";
        public const string CATEGORY_KEY_TYPE_MODBUS_GATEWAY_COMMUNICATION_MODULE = "MODBUS_GATEWAY_COMMUNICATION_MODULE";
        public const string CATEGORY_KEY_TYPE_ETHERNET_COMMUNICATION_MODULE = "ETHERNET_COMMUNICATION_MODULE";
        public const string CATEGORY_KEY_IS_MODBUS = "IsModbus";
        public const string CATEGORY_KEY_IS_IO_SCANNING = "IsIOScanning";

        // FIELD KEYS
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

        // PROPERTIES
        public const string PROPERTY_MAXIMUM_ETHERNET_MODULES = "MaxEthernetModules";
        public const string PROPERTY_MAXIMUM_ASI_MODULES = "MaxInRackASIModules";
        public const string PROPERTY_MAXIMUM_DIGITAL_CHANNELS = "MaxDigitalIO";
        public const string PROPERTY_MAXIMUM_ANALOGIC_CHANNELS = "MaxAnalogicIO";
        public const string PROPERTY_MAXIMUM_REMOTE_CHANNELS = "MaxRemoteIOModules";
        public const string PROPERTY_MAXIMUM_CHANNELS_PER_ISLAND = "MaximumChannelPerIsland";
        public const string PROPERTY_UNITY_COMPATIBILITY = "UnityCompatibility";
        public const string PROPERTY_HAS_RUGGEDIZED_EQUIVALENT = "HasRuggedizedEquivalent";
        public const string PROPERTY_AVAILABLE_ACCESSORIES_QUERY = "AvailableAccessoriesQuery";
        public const string PROPERTY_AVAILABLE_OPTIONS_QUERY = "AvailableOptionsQuery";
        public const string PROPERTY_REPLACEMENT_PRODUCTS_QUERY = "ReplacementProductsQuery";

        public const string PROPERTY_BOOLEAN_YES = "yes";
        public const string PROPERTY_BOOLEAN_NO = "no";

        // ALLOCATION MODE OPTION
        public const string AUTOMATIC_GENERATION_SCENARIO = "Automatic";
        public const string MANUAL_GENERATION_SCENARIO = "Manual";
        public const string LOW_COST_GENERATION_SCENARIO = "Low-Cost";

        // STB POWER SUPPLY - CONFIGURATION SECTION
        public const string STB_POWER_SUPPLY_KIND_BASIC = "Basic";
        public const string STB_POWER_SUPPLY_KIND_STANDARD = "Standard";

        #endregion

        #region Private Fields

        // META DATA
        private IEnumerable<FieldAssociation> _fieldAssociations;
        /// <summary>
        /// Meta-data caches, null until the matching Get...() method first runs its Engine query.
        /// This class never resets them, so later calls reuse the first result for the life of the
        /// instance.
        /// </summary>
        private IEnumerable<AreaMetaModel> _areaMetaModels;
        private IEnumerable<CategoryGroupMetaModel> _categoryGroupMetaModels;
        private IEnumerable<CategoryMetaModel> _categoryMetaModels;
        private IEnumerable<FieldMetaModel> _fieldMetaModels;

        /// <summary>
        /// Holds one template area per area meta model, built by Initialize. CreateArea reads it
        /// directly, so calling CreateArea before Initialize dereferences null.
        /// </summary>
        private IControlUnitConfiguration _templateControlUnit;
        #endregion

        #region Constructor

        /// <summary>
        /// No catalog data is read here. Loading and template building wait for Initialize.
        /// </summary>
        public PACCatalog()
        {
            this.IsInitialized = false;
        }

        #endregion

        #region Public methods

        public List<ISTBModule> GetSTBModuleFromType(string type)
        {
            // The type text is placed into the STB query template, and the query runs against this
            // catalog instance.
            return Engine.Execute<ISTBModule>(string.Format(GET_STB_MODULES_FROM_TYPE, type), this, null, true);
        }

        public List<IMXXModule> GetMXXModuleFromType(string type)
        {
            // Unlike the STB lookup, this uses the inherited field-name search on the type field
            // instead of the formatted MXX query string.
            var list = GetProductsFromFieldName<MXXModule>(GenericCatalog.IDENTIFIER_TYPE, type);
            // Cast and ToList produce a new list typed by the interface, so callers receive
            // IMXXModule items.
            return list.Cast<IMXXModule>().ToList();
        }

        public List<IMXXModule> GetAllCPUs()
        {
            // Runs the fixed CPU query, so the result holds only MXX modules whose type field
            // equals CPU_MODULE_TYPE.
            return Engine.Execute<IMXXModule>(GET_ALL_CPU, this, null, true);
        }

        #endregion

        #region Meta-Data
        public IEnumerable<FieldAssociation> GetFieldAssociations()
        {
            // Lazy load: the first call runs the query and stores the result, and later calls
            // return the stored list. A null result would leave the check true and rerun the query
            // next time.
            if (_fieldAssociations == null)
            {
                _fieldAssociations = Engine.Execute<FieldAssociation>(GenericCatalog.GET_ALL_FIELD_ASSOCIATIONS, this, null, true);
            }
            return _fieldAssociations;
        }

        public FieldAssociation GetFieldAssociationFrom(string areaTypeName, string categoryGroupName, string categoryName, string fieldName)
        {
            FieldAssociation association = null;

            try
            {
                // All four names must match. SingleOrDefault throws when two associations match,
                // and that case is turned into the ArgumentException below.
                association = GetFieldAssociations().SingleOrDefault(item => item.Area == areaTypeName && item.CategoryGroup == categoryGroupName && item.Category == categoryName && item.Field == fieldName);
            }
            catch
            {
                // The bare catch maps any exception raised inside the try, including one raised
                // while the associations are first loaded, to this duplicate-definition message.
                // It logs the message before throwing.
                string errorMessage = string.Format("Multiple identical definition for area name {0}, category group name {1}, category name {2}, field name {3}", areaTypeName, categoryGroupName, categoryName, fieldName);
                ApplicationContext.Logger.Error(errorMessage);
                throw new ArgumentException(errorMessage);
            }

            // A missing association is also an ArgumentException, reported as a dotted path. For
            // example, area "Local", group "CpuConfiguration", category "CpuSelection" and field
            // "CPU" give "[Local.CpuConfiguration.CpuSelection.CPU]".
            if (association == null)
            {
                throw new ArgumentException(string.Format("The field association [{0}.{1}.{2}.{3}] is not defined by the catalog.", areaTypeName, categoryGroupName, categoryName, fieldName));
            }

            return association;
        }

        public IEnumerable<AreaMetaModel> GetAreaMetaModels()
        {
            if (_areaMetaModels == null)
            {
                _areaMetaModels = Engine.Execute<AreaMetaModel>(GenericCatalog.GET_ALL_AREA_META_MODEL, this, null, true);
            }
            return _areaMetaModels;
        }

        public AreaMetaModel GetAreaMetaModelFrom(string areaTypeName)
        {
            // FirstOrDefault is used, so if two area meta models share a name the first one wins
            // silently. Field lookups use SingleOrDefault instead.
            AreaMetaModel areaMetaModel = this.GetAreaMetaModels().FirstOrDefault(area => area.Name == areaTypeName);

            if (areaMetaModel == null)
            {
                throw new ArgumentException(string.Format("The area type \"{0}\" is not defined by the catalog.", areaTypeName), "areaTypeName");
            }

            return areaMetaModel;
        }

        public IEnumerable<CategoryGroupMetaModel> GetCategoryGroupMetaModels()
        {
            if (_categoryGroupMetaModels == null)
            {
                _categoryGroupMetaModels = Engine.Execute<CategoryGroupMetaModel>(GenericCatalog.GET_ALL_CATEGORY_GROUP_META_MODEL, this, null, true);
            }
            return _categoryGroupMetaModels;
        }

        public CategoryGroupMetaModel GetCategoryGroupMetaModelFrom(string categoryGroupName)
        {
            // As with areas, a duplicated group name resolves to the first match rather than
            // failing.
            CategoryGroupMetaModel categoryGroupMetaModel = this.GetCategoryGroupMetaModels().FirstOrDefault(categoryGroup => categoryGroup.Name == categoryGroupName);

            if (categoryGroupMetaModel == null)
            {
                throw new ArgumentException(string.Format("The category group \"{0}\" is not defined by the catalog.", categoryGroupName), "categoryGroupName");
            }

            return categoryGroupMetaModel;
        }

        public IEnumerable<CategoryMetaModel> GetCategoryMetaModels()
        {
            if (_categoryMetaModels == null)
            {
                _categoryMetaModels = Engine.Execute<CategoryMetaModel>(GenericCatalog.GET_ALL_CATEGORY_META_MODEL, this, null, true);
            }
            return _categoryMetaModels;
        }

        public CategoryMetaModel GetCategoryMetaModelFrom(string areaName, string categoryName)
        {
            // A category is matched by name and by listing the area in its Areas, so the same
            // category name can be defined separately for different areas. A name found only under
            // other areas still throws.
            CategoryMetaModel categoryMetaModel = this.GetCategoryMetaModels().FirstOrDefault(category => category.Name == categoryName && category.Areas.Contains(areaName));

            if (categoryMetaModel == null)
            {
                throw new ArgumentException(string.Format("The category \"{0}\" is not defined by the catalog for the area \"{1}\".", categoryName, areaName), "categoryName");
            }

            return categoryMetaModel;
        }

        public IEnumerable<FieldMetaModel> GetFieldMetaModels()
        {
            if (_fieldMetaModels == null)
            {
                _fieldMetaModels = Engine.Execute<FieldMetaModel>(GenericCatalog.GET_ALL_FIELD_META_MODEL, this, null, true);
            }
            return _fieldMetaModels;
        }

        public FieldMetaModel GetFieldMetaModelFrom(string fieldName)
        {
            // SingleOrDefault throws an InvalidOperationException, which is not caught here, when
            // two field meta models share a name. No match gives the ArgumentException below.
            FieldMetaModel fieldMetaModel = this.GetFieldMetaModels().SingleOrDefault(field => field.Name == fieldName);

            if (fieldMetaModel == null)
            {
                throw new ArgumentException(string.Format("The field \"{0}\" is not defined by the catalog.", fieldName), "fieldName");
            }

            return fieldMetaModel;
        }
        #endregion

        #region Control Unit Configuration

        /// <summary>
        /// Only Initialize sets this, and only after every step has finished.
        /// </summary>
        public bool IsInitialized
        {
            get;
            private set;
        }

        public override void Initialize()
        {
            // Repeated calls return at once, so the templates are built a single time per
            // instance.
            if (this.IsInitialized)
            {
                return;
            }

            base.Initialize();
            // The template control unit must exist before any template area is created, because
            // CreateTemplateArea adds areas and shared fields to it.
            this._templateControlUnit = CreateControlUnit();

            List<AreaMetaModel> allAreaMetaModels = this.GetAreaMetaModels().ToList();

            // Every template area is built first, which registers all shared fields on the control
            // unit before any used-field wiring happens.
            foreach (AreaMetaModel areaMetaModel in allAreaMetaModels)
            {
                this.CreateTemplateArea(areaMetaModel, _templateControlUnit);
            }

            // This is a separate second pass because UpdateAreaDependentFields resolves used
            // fields that an area does not own through the control unit's shared fields, and those
            // may come from areas built later in the first loop.
            foreach (IAreaConfiguration area in this._templateControlUnit.Areas)
            {
                this.UpdateAreaDependentFields(area, _templateControlUnit, true);
            }

            // If an earlier step throws, this line is not reached. The next Initialize call then
            // starts over with a new template control unit.
            this.IsInitialized = true;
        }

        public IAreaConfiguration CreateArea(string areaTypeName, IControlUnitConfiguration controlUnit)
        {
            // Templates are looked up by area name. Two templates with one name make
            // SingleOrDefault throw rather than return null.
            IAreaConfiguration templateArea = this._templateControlUnit.Areas.SingleOrDefault(item => item.Name == areaTypeName);

            if (templateArea == null)
            {
                throw new ArgumentException(string.Format("Unknown area type \"{0}\"", areaTypeName));
            }

            // The template is duplicated and the template itself is left in place.
            IAreaConfiguration area = templateArea.Duplicate();
            // Used fields and dependents are rebuilt against the given control unit's shared
            // fields, and the stored data query results and filters are replayed. The area is
            // returned without being added to controlUnit.
            this.UpdateAreaDependentFields(area, controlUnit, true);

            return area;
        }

        public IControlUnitConfiguration CreateControlUnit()
        {
            return new ControlUnitConfigurationModel(false);
        }

        /// <summary>
        /// Order matters here. Filling must come first so that fields exist and shared fields are
        /// registered. Data queries then run on those fields. Dependency extraction reads the
        /// control unit's shared fields. Defaults are applied again after the queries, and only
        /// then is the area added.
        /// </summary>
        private void CreateTemplateArea(IAreaDefinition areaMetaModel, IControlUnitConfiguration controlUnitConfiguration)
        {
            IAreaConfiguration templateArea = areaMetaModel.Duplicate();
            FillAreaFromFullFieldAssociationList(templateArea, controlUnitConfiguration);
            this.ExecuteDataQueries(templateArea);
            this.ExtractFieldDependencies(templateArea, controlUnitConfiguration);
            this.GetDefaultValue(templateArea);
            controlUnitConfiguration.AddArea(templateArea, false);
        }

        public void FillAreaFromFullFieldAssociationList(IAreaConfiguration area, IControlUnitConfiguration controlUnitConfiguration)
        {
            // Associations are matched to the area by area name, so the area's Name must equal the
            // Area value used in the association data.
            IEnumerable<FieldAssociation> associations = this.GetFieldAssociations().Where(association => association.Area == area.Name);

            foreach (FieldAssociation association in associations)
            {
                // Each of these three lookups throws an ArgumentException for an unknown name,
                // which stops the fill partway through the area.
                CategoryGroupMetaModel groupMetaModel = GetCategoryGroupMetaModelFrom(association.CategoryGroup);
                CategoryMetaModel categoryMetaModel = GetCategoryMetaModelFrom(association.Area, association.Category);
                FieldMetaModel fieldMetaModel = this.GetFieldMetaModelFrom(association.Field);
                // create (if necessary) category group
                ICategoryGroupConfiguration group = area.CategoryGroups.SingleOrDefault(item => item.Name == groupMetaModel.Name);
                if (group == null)
                {
                    group = groupMetaModel.Duplicate();
                    area.AddCategoryGroup(group);
                }
                // The delegates are reassigned on every pass, even for an existing group. A field
                // change then travels from the field through the category's and the group's
                // internal handlers up to the area.
                group.FieldAddedDelegate = area.FieldAddedDelegate;
                group.FieldChangedDelegate = area.InternalFieldChangedDelegate;

                // create (if necessary) category
                ICategoryConfiguration category = group.Categories.SingleOrDefault(item => item.Name == categoryMetaModel.Name);
                if (category == null)
                {
                    category = categoryMetaModel.Duplicate();
                    group.AddCategory(category);
                }
                category.FieldAddedDelegate = group.FieldAddedDelegate;
                category.FieldChangedDelegate = group.InternalFieldChangedDelegate;

                // create (if necessary) field
                IFieldConfigurationModel field = null;
                if (!category.TryGetField(fieldMetaModel.Name, out field))
                {
                    // The association gets its meta model before Duplicate receives it, and the
                    // new field gets its default value as soon as it is added.
                    association.MetaModel = fieldMetaModel;
                    field = fieldMetaModel.Duplicate(association);
                    category.AddField(field);
                    field.ApplyDefaultValue();
                }

                // AddSharedField runs whenever the association is shared, whether the field was
                // just created or already existed.
                if (association.IsShared)
                {
                    controlUnitConfiguration.AddSharedField(field);
                }

                // The field's change handler is set even when the field already existed,
                // completing the chain set up for the group and the category.
                field.ChangedDelegate = category.InternalFieldChangedDelegate;
            }
        }

        public void ExecuteDataQueries(IAreaConfiguration area)
        {
            // A null area is ignored rather than rejected.
            if (area == null)
            {
                return;
            }

            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                field.ExecuteDataQuery();
            }
        }

        public void ExtractFieldDependencies(IAreaConfiguration area, IControlUnitConfiguration controlUnitConfiguration)
        {
            ContextBundle context = new ContextBundle();
            var sharedList = controlUnitConfiguration.SharedFields.Select(f => f.Association);
            // The context lists every association this area may depend on: its own field
            // associations plus those of the fields shared on the control unit.
            context["UsedInputAssociationList"] = area.Fields.Keys.Union(sharedList).Distinct().ToList();
            context["ExtractAssociationsOnly"] = true;

            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                // Filter and visibility run here with this context and a true flag. After that,
                // the loop below reads each association's UsedFieldAssociations.
                field.Filter(context, true);
                field.UpdateVisibility(context, true);
            }

            // A new dictionary replaces any earlier one, so dependencies from a previous
            // extraction are not carried over.
            area.FieldAssociationDependencies = new Dictionary<IFieldAssociation, List<IFieldAssociation>>();

            foreach (IFieldAssociation fieldAssociation in area.Fields.Keys)
            {
                if (!area.FieldAssociationDependencies.ContainsKey(fieldAssociation))
                {
                    area.FieldAssociationDependencies[fieldAssociation] = new List<IFieldAssociation>();
                }

                // Null entries are removed and logged before the sort below, because its key
                // selector dereferences each entry and would fail on a null.
                bool existslegacyassociations = fieldAssociation.UsedFieldAssociations.Any( f => f == null);

                if (existslegacyassociations)
                {
                    fieldAssociation.UsedFieldAssociations.RemoveAll(f => f == null);
                    ApplicationContext.Logger.Error(string.Format("In field {0}, a dependent field has been desactivated", fieldAssociation.Field));
                }

                // Used associations are sorted by how many associations they use in turn. For
                // example, A using none and B using three sort as [A, B].
                fieldAssociation.UsedFieldAssociations = fieldAssociation.UsedFieldAssociations.OrderBy(f => f.UsedFieldAssociations.Count).ToList();
                area.FieldAssociationDependencies[fieldAssociation].AddRange(fieldAssociation.UsedFieldAssociations);
            }
        }

        /// <summary>
        /// Despite the name, this returns nothing. It sets every field of the area back to its
        /// default value.
        /// </summary>
        public void GetDefaultValue(IAreaConfiguration area)
        {
            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                field.ApplyDefaultValue();
            }
        }

        public void UpdateAreaDependentFields(IAreaConfiguration area, IControlUnitConfiguration controlUnitConfiguration, bool executeFilter = false)
        {
            foreach (IFieldConfigurationModel field in area.Fields.Values)
            {
                // UsedFields is rebuilt from scratch, in the already sorted order of the
                // association's UsedFieldAssociations.
                field.UsedFields = new List<IFieldConfigurationModel>();

                foreach (IFieldAssociation fieldAssociation in field.Association.UsedFieldAssociations)
                {
                    // A dependency is taken from this area when it owns the association, otherwise
                    // from the first matching shared field of the control unit. If neither holds
                    // it, null is added.
                    field.UsedFields.Add(!area.Fields.ContainsKey(fieldAssociation) ? controlUnitConfiguration.SharedFields.FirstOrDefault(f => f.Association == fieldAssociation) : area.Fields[fieldAssociation]);
                }
            }


            Dictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>> fieldDependencies = new Dictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>>();
            foreach (var fieldDependencyAssociation in area.FieldAssociationDependencies.Keys)
            {
                // Keys with no matching field in this area are skipped, so they get no entry in
                // the map.
                IFieldConfigurationModel field = area.Fields.Values.FirstOrDefault(f => f.Association == fieldDependencyAssociation);

                if (field != null)
                {
                    // Dependents are the fields whose UsedFields contain this field, ordered by
                    // how many fields they use. For example, Z using one field comes before Y
                    // using two.
                    fieldDependencies[field] = area.Fields.Values.Where(f => f.UsedFields.Contains(field)).OrderBy(f => f.UsedFields.Count).ToList();
                }
            }

            area.FieldDependencies = fieldDependencies;

            if (executeFilter)
            {
                foreach (var field in area.Fields.Values)
                {
                    // update usedfields from datasquery only.
                    if (field.Association.DataQueryResult != null)
                    {
                        // Replays a stored data query result instead of running the query again,
                        // so the wiring to used fields is redone for this area.
                        field.OnDataQueryExecuted(field.Association.DataQueryResult);
                    }

                    // This time there is no context and the flag is false, unlike the association
                    // extraction pass, which used a context and true.
                    field.Filter(null, false);
                    field.UpdateVisibility(null, false);
                }
            }
        }
        #endregion
    }
}
