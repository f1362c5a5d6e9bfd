/*
 * Abstract base for rule-driven generation controllers. It holds the string keys under which
 * handlers share state in Context, and the regex patterns that the Matches attribute binds to
 * handler methods. It also holds the common With and In handlers. Each handler stores what its
 * pattern captured in Context. Those given a proceed delegate then run the nested statements on
 * Scope, so inner rules read the values outer rules just set. Every handler returns true, and most
 * catch and drop any exception, so one failing statement does not stop evaluation. GetCpu builds a
 * single CPU package from values stored in Context.
 */
using Ancestry.Daisy.Statements;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller.Base
{
    /// <summary>
    /// TGenericScopedType is the object the rules act on. Scope is what each proceed delegate
    /// receives, and Context is the key/value store shared by all handlers.
    /// </summary>
    public abstract class GenerationControllerBase<TGenericScopedType> : GenericController<TGenericScopedType>
        where TGenericScopedType : IDynamicPropertyList
    {
        #region Context constants

        /// <summary>
        /// Informations on the area to generate (Max channel, reduntancy...)
        /// </summary>
        public const string CONTEXT_QUERY_BUILDER = "QUERY_BUILDER";

        /// <summary>
        /// Global result of application
        /// </summary>
        public const string CONTEXT_GLOBAL_RESULT = "CONTEXT_GLOBAL_RESULT";

        /// <summary>
        /// The topology to use for the current control unit
        /// </summary>
        public const string CONTEXT_TOPOLOGY = "CURRENT_TOPOLOGY";

        /// <summary>
        /// Control unit name
        /// </summary>
        public const string CONTEXT_CONTROL_UNIT = "CURRENT_CONTROL_UNIT";

        /// <summary>
        /// Current area configuration
        /// </summary>
        public const string CONTEXT_CURRENT_AREA_CONFIGURATION = "CURRENT_AREA_CONFIGURATION";

        /// <summary>
        /// Current area generated
        /// </summary>
        public const string CONTEXT_CURRENT_GENERATED_AREA = "CURRENT_GENERATED_AREA";
        /// <summary>
        /// Written by WithAreaName in DropCategoryGroupController, which also renames the generated
        /// area and its drops.
        /// </summary>
        public const string CONTEXT_AREA_NAME = "CONTEXT_AREA_NAME";

        /// <summary>
        /// Current area island
        /// </summary>
        public const string CONTEXT_CURRENT_ISLAND = "CURRENT_ISLAND";

        public const string CONTEXT_CURRENT_DROP = "CURRENT_DROP";

        /// <summary>
        /// Read by GetCpu as the reference of the CPU package it builds.
        /// </summary>
        public const string CONTEXT_CPU_REFERENCE = "CONTEXT_CPU_REFERENCE";

        public const string CONTEXT_DUPLICATE_AREA_CONTENT = "CONTEXT_DUPLICATE_AREA_CONTENT";

        /// <summary>
        /// Current category group
        /// </summary>
        public const string CONTEXT_CURRENT_CATEGORY_GROUP = "CURRENT_CATEGORY_GROUP";
        public const string CONTEXT_CURRENT_CATEGORY = "CURRENT_CATEGORY";
        public const string CONTEXT_CURRENT_FIELD = "CURRENT_FIELD";
        public const string CONTEXT_CURRENT_SEGMENT = "CURRENT_SEGMENT";
        public const string CONTEXT_CURRENT_RACK = "CONTEXT_CURRENT_RACK";
        public const string CONTEXT_CURRENT_PRODUCT_COUNT = "CURRENT_PRODUCT_COUNT";

        /// <summary>
        /// The module pool of where to get the module
        /// </summary>
        public const string CONTEXT_CURRENT_MODULE_POOL = "CURRENT_MODULE_POOL";

        /// <summary>
        /// The module kind of where to get the module
        /// </summary>
        public const string CONTEXT_CURRENT_MODULE_KIND = "CURRENT_MODULE_KIND";

        public const string CONTEXT_CURRENT_SEGMENT_CABLE_LIST = "CONTEXT_CURRENT_SEGMENT_CABLE_LIST";

        /// <summary>
        /// The linked accessory list
        /// </summary>
        public const string CONTEXT_ACCESSORY_LIST = "CONTEXT_ACCESSORY_LIST";

        /// <summary>
        /// The module pool list
        /// </summary>
        public const string CONTEXT_MODULE_POOL_LIST = "CURRENT_MODULE_POOL_LIST";

        public const string CONTEXT_ALL_POOL_CREATED = "ALL_POOL_CREATED";

        /// <summary>
        /// Holds the List&lt;string&gt; of every reference passed to WithReference, in call order
        /// and with duplicates kept.
        /// </summary>
        public const string CONTEXT_REFERENCE_LIST = "REFERENCE_LIST";

        /// <summary>
        /// List&lt;string&gt; to which WithType appends each type name. It is created on first use.
        /// </summary>
        public const string CONTEXT_TYPE_LIST = "TYPE_LIST";

        /// <summary>
        /// The last kind of module selected
        /// </summary>
        public const string CONTEXT_CURRENT_TYPE = "CONTEXT_CURRENT_TYPE";

        /// <summary>
        /// The last reference of module selected
        /// </summary>
        public const string CONTEXT_CURRENT_REFERENCE = "CURRENT_REFERENCE";

        /// <summary>
        /// Set by WithQuantity. GenerateCategory resets it to 0 and WithExternalPowerSupply to 1
        /// before running their nested rules.
        /// </summary>
        public const string CONTEXT_CURRENT_QUANTITY = "CURRENT_QUANTITY";

        /// <summary>
        /// Set to true by UsingAutomaticSelection and back to false by GenerateCategory for each
        /// new category.
        /// </summary>
        public const string CONTEXT_USING_AUTOMATIC_SELECTION = "USING_AUTO_SELECTION";

        /// <summary>
        /// Set by With_X_Channels and reset to 0 by GenerateCategory.
        /// </summary>
        public const string CONTEXT_CHANNEL_COUNT = "CHANNEL_COUNT";
        public const string CONTEXT_LAST_SEGMENT_ID = "CONTEXT_LAST_SEGMENT_ID";

        /// <summary>
        /// The last power supply kind on module generation
        /// </summary>
        public const string CONTEXT_POWER_SUPPLY_KIND = "CONTEXT_POWER_SUPPLY_KIND";

        public const string CONTEXT_IO_MODULE_KIND = "CONTEXT_IO_MODULE_KIND";

        public const string CONTEXT_AREA_COMMENT = "CONTEXT_AREA_COMMENT";

        /// <summary>
        /// The channel by output slot
        /// </summary>
        public const string CONTEXT_OUTPUT_CHANNEL_COUNTS = "OUTPUT_CHANNEl_COUNTS";

        /// <summary>
        /// Rack selection for main rack
        /// </summary>
        public const string CONTEXT_MAIN_RACK_SELECTION = "CONTEXT_MAIN_RACK_SELECTION";
        /// <summary>
        /// Written by WithHsbyLink, which also stores the reference on Scope.
        /// </summary>
        public const string CONTEXT_HSBY_LINK_SELECTION = "CONTEXT_HSBY_LINK_SELECTION";

        /// <summary>
        /// Rack selection for extended rack
        /// </summary>
        public const string CONTEXT_EXTENDED_RACK_SELECTION = "CONTEXT_EXTENDED_RACK_SELECTION";

        /// <summary>
        /// Current power supply selected for islands
        /// </summary>
        public const string CONTEXT_POWER_SUPPLY = "CONTEXT_POWER_SUPPLY";

        /// <summary>
        /// Then external power supply for bulk feature
        /// </summary>
        public const string CONTEXT_EXTERNAL_POWER_SUPPLY = "CONTEXT_EXTERNAL_POWER_SUPPLY";

        /// <summary>
        /// Quantity of external power supyly
        /// </summary>
        public const string CONTEXT_EXTERNAL_POWER_SUPPLY_QUANTITY = "CONTEXT_EXTERNAL_POWER_SUPPLY_QUANTITY";

        /// <summary>
        /// Minimum number of drop to generate
        /// </summary>
        public const string CONTEXT_MINIMUM_DROP_NUMBER = "CONTEXT_MINIMUM_DROP_NUMBER";

        /// <summary>
        /// Digital channel reserve to set
        /// </summary>
        public const string CONTEXT_DIGITAL_CHANNEL_RESERVE = "CONTEXT_DIGITAL_CHANNEL_RESERVE";

        /// <summary>
        /// Analogic channel reserve to set
        /// </summary>
        public const string CONTEXT_ANALOGIC_CHANNEL_RESERVE = "CONTEXT_ANALOGIC_CHANNEL_RESERVE";

        /// <summary>
        /// Global empty slot count
        /// </summary>
        public const string CONTEXT_GLOBAL_EMPTY_SLOT_COUNT = "CONTEXT_GLOBAL_EMPTY_SLOT_COUNT";
        public const string CONTEXT_NO_EXTENDED_RACK = "CONTEXT_NO_EXTENDED_RACK";

        /// <summary>
        /// Is ruggedized context
        /// </summary>
        public const string CONTEXT_IS_RUGGEDIZED = "CONTEXT_IS_RUGGEDIZED";

        /// <summary>
        /// Number of main rack slots available
        /// </summary>
        public const string CONTEXT_MAIN_RACK_SLOT_NUMBER = "CONTEXT_MAIN_RACK_SLOT_NUMBER";

        /// <summary>
        /// Number of extended rack slots available
        /// </summary>
        public const string CONTEXT_EXTENDED_RACK_SLOT_NUMBER = "CONTEXT_EXTENDED_RACK_SLOT_NUMBER";

        public const string CONTEXT_RACK_SLOT_NUMBER_PER_RACK = "CONTEXT_RACK_SLOT_NUMBER_PER_RACK";

        #endregion Context constants

        #region Rules parts constants

        /// <summary>
        /// Reference defining rule part
        /// </summary>
        public const string WITH_REFERENCE_X = @"With Reference '([a-zA-Z0-9]+)'";
        /// <summary>
        /// Digits only, so a signed or decimal quantity in the rule text does not match this
        /// pattern.
        /// </summary>
        public const string WITH_QUANTITY_X = @"With Quantity (\d+)";
        /// <summary>
        /// The quoted name may be empty, so With CategoryGroup '' matches and passes an empty
        /// string.
        /// </summary>
        public const string WITH_CATEGORY_GROUP_X = @"With CategoryGroup '([\/\w\s-_;,.#]*)'";
        public const string WITH_CATEGORY_X = @"With Category '([\/\w\s-_;,.#]*)'";
        public const string WITH_TYPE_X = @"With Type '([\/\w\s-_;,.#]*)'";
        public const string WITH_MODULE_KIND = @"With Kind '([\/\w\s-_;,.#]*)'";
        public const string WITH_CABLE_X = @"With Cable '([a-zA-Z0-9]+)'";
        /// <summary>
        /// Captures the property name and matches only the literal value 'True'. Any other value
        /// does not match.
        /// </summary>
        public const string WITH_X_X_BOOL = @"With ([a-zA-Z0-9]+) 'True'";
        /// <summary>
        /// Only the digits are captured, not the property name, so the handler cannot tell which
        /// property matched.
        /// </summary>
        public const string WITH_X_X_INT = @"With [a-zA-Z0-9]+ '(\d+)'";

        /// <summary>
        /// Area.island.segment
        /// </summary>
        public const string IN_MODULE_POOL_X_X_X = @"In ModulePool 'Area(\d+).Island(\d+).Segment(\d+)'";

        /// <summary>
        /// Area.Drop
        /// </summary>
        public const string IN_MODULE_POOL_X_X = @"In ModulePool 'Area(\d+).Drop(\d+)'";

        /// <summary>
        /// InModulePool rebuilds pool names from the captured ids with these formats, so they must
        /// stay in step with the IN_MODULE_POOL and CREATE_MODULE_POOL patterns. For example, ids
        /// 1, 2, 3 give Area1.Island2.Segment3.
        /// </summary>
        public const string FORMAT_MODULE_POOL_NAME_FOR_SEGMENT = @"Area{0}.Island{1}.Segment{2}";
        public const string FORMAT_MODULE_POOL_NAME_FOR_DROP = @"Area{0}.Drop{1}";
        public const string FORMAT_MODULE_POOL_NAME_FOR_RACK = @"Area{0}.Drop{1}.Rack{2}";

        #endregion Rules parts constants

        #region Patern parts constants

        /// <summary>
        /// Building blocks concatenated into the rule patterns below. Changing one changes every
        /// pattern built from it.
        /// </summary>
        public const string WITH = @"With";
        public const string CREATE = @"Create";
        public const string GENERATE = @"Generate";
        public const string COPY = @"Copy";
        public const string USING = @"Using";
        public const string AREA = @"Area";
        public const string CATEGORY_GROUP = @"CategoryGroup";
        public const string CATEGORY = @"Category";
        public const string PRODUCT = @"Product";
        public const string MODULE = @"Module";
        public const string DEVICE = @"Device";
        public const string MODULEPOOL = @"ModulePool";
        public const string ISLAND = @"Island";
        public const string DROP = @"Drop";
        public const string ACCESSORY = @"Accessory";
        public const string RACK = @"Rack";
        public const string SEGMENT = @"Segment";

        #endregion Patern parts constants

        #region Rule constants

        public const string LOCAL = @"Local";
        public const string REMOTE = @"Remote";
        public const string DISTRIBUTED = @"Distributed";
        public const string USING_AUTOMATIC_SELECTION = @"With IsAutomaticSelectionEnabled 'True'";
        /// <summary>
        /// Captures the count. For example, With 16 channels passes 16.
        /// </summary>
        public const string WITH_X_CHANNELS = @"With (\d+) channels";

        /// <summary>
        /// The doubled backslashes in these non-verbatim strings yield the same character class as
        /// the verbatim With patterns above.
        /// </summary>
        public const string RULE_GENERATE_CATEGORY_GROUP_X = @"Generate " + CATEGORY_GROUP + " '([\\/\\w\\s-_;,.#]*)'";
        public const string GENERATE_CATEGORY_X = GENERATE + " " + CATEGORY + " '([\\/\\w\\s-_;,.#]*)'";
        public const string GENERATE_SEGMENT_X = GENERATE + " " + SEGMENT + " (\\d+)";
        public const string GENERATE_DROP_X = GENERATE + " " + DROP + " (\\d+)";
        public const string GENERATE_MODULE = GENERATE + " " + MODULE;
        public const string GENERATE_ACCESSORY = GENERATE + " " + ACCESSORY;
        /// <summary>
        /// No space between the scope word and Area, so the rule text must read Create LocalArea.
        /// In the same way, Create RemoteArea 3 captures 3.
        /// </summary>
        public const string CREATE_LOCAL_AREA = CREATE + " " + LOCAL + AREA;
        public const string CREATE_REMOTE_AREA_X = CREATE + " " + REMOTE + AREA + @" (\d+)";
        public const string CREATE_DISTRIBUTED_AREA_X = CREATE + " " + DISTRIBUTED + AREA + @" (\d+)";

        public const string CREATE_MODULE = CREATE + " " + MODULE;
        public const string CREATE_ACCESSORY = CREATE + " " + ACCESSORY;
        public const string CREATE_DEVICE = CREATE + " " + DEVICE;
        public const string USING_MODULE = USING + " " + MODULE;

        /// <summary>
        /// Has no capture. COPY_X_MODULES below captures the count instead, as in Copy 4 Module.
        /// </summary>
        public const string COPY_ALL_MODULES = COPY + " all " + MODULE;

        public const string COPY_X_MODULES = COPY + @" (\d+) " + MODULE;
        /// <summary>
        /// These three patterns capture the ids in the same order the FORMAT_MODULE_POOL_NAME
        /// constants take them.
        /// </summary>
        public const string CREATE_MODULE_POOL_FOR_SEGMENT = CREATE + " " + MODULEPOOL + " '" + AREA + @"(\d+).Island(\d+).Segment(\d+)'";
        public const string CREATE_MODULE_POOL_FOR_DROP = CREATE + " " + MODULEPOOL + " '" + AREA + @"(\d+).Drop(\d+)'";
        public const string CREATE_MODULE_POOL_FOR_RACK = CREATE + " " + MODULEPOOL + " '" + AREA + @"(\d+).Drop(\d+).Rack(\d+)'";

        #endregion Rule constants

        #region Rules definition

        /// <summary>
        /// Set the current reference and add it to the reference list
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="proceed"></param>
        /// <returns></returns>
        [Matches(WITH_REFERENCE_X)]
        public bool WithReference(string reference, Func<TGenericScopedType, bool> proceed)
        {
            // Any exception, including one raised by nested rules inside proceed, is swallowed and
            // true is still returned.
            try
            {
                // Overwritten on each call, so nested rules see only the innermost reference,
                // while the list keeps all of them.
                Context[CONTEXT_CURRENT_REFERENCE] = reference;
                List<string> referenceList = null;

                #region add reference in list

                // The list is extended when the key already exists; otherwise a new list holding
                // this reference is created.
                if (Context.ContainsKey(CONTEXT_REFERENCE_LIST))
                {
                    // A key stored with a null value is replaced by a new list. The list is always
                    // written back afterwards, so the key ends up holding it.
                    referenceList = Context.Get<List<string>>(CONTEXT_REFERENCE_LIST) ?? new List<string>();
                    referenceList.Add(reference);
                }
                else
                {
                    referenceList = new List<string> { reference };
                }

                Context[CONTEXT_REFERENCE_LIST] = referenceList;

                #endregion add reference in list

                // Runs the nested statements only after the reference is stored, so they can read
                // it. The delegate's result is ignored.
                proceed(Scope);
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Set the current quantity
        /// </summary>
        /// <param name="quantity"></param>
        /// <returns></returns>
        [Matches(WITH_QUANTITY_X)]
        public bool WithQuantity(int quantity)
        {
            try
            {
                // Replaces any earlier quantity rather than adding to it.
                Context[CONTEXT_CURRENT_QUANTITY] = quantity;
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Set the current category group
        /// </summary>
        /// <param name="categoryGroup"></param>
        /// <returns></returns>
        [Matches(WITH_CATEGORY_GROUP_X)]
        public bool WithCategoryGroup(string categoryGroup)
        {
            try
            {
                // Stores the captured name as a plain string under the shared category group key.
                Context[CONTEXT_CURRENT_CATEGORY_GROUP] = categoryGroup;
            }
            catch { }
            return true;
        }

        /// <param name="category"></param>
        /// <returns></returns>
        [Matches(WITH_CATEGORY_X)]
        public bool WithCategory(string category)
        {
            try
            {
                Context[CONTEXT_CURRENT_CATEGORY] = category;
            }
            catch { }
            return true;
        }

        /// <param name="typeName"></param>
        /// <returns></returns>
        [Matches(WITH_TYPE_X)]
        public bool WithType(string typeName, Func<TGenericScopedType, bool> proceed)
        {
            try
            {
                // Overwritten on each call, like the current reference, while every type name is
                // also kept in the list.
                Context[CONTEXT_CURRENT_TYPE] = typeName;
                List<string> typeList = null;

                #region Adding type in ignore type list

                // A missing or null list is created and stored before the add, so later calls
                // append to the same list object.
                typeList = ((Context.Get<List<string>>(CONTEXT_TYPE_LIST)));
                if (typeList == null)
                {
                    Context[CONTEXT_TYPE_LIST] = typeList = new List<string>();
                }
                typeList.Add(typeName);
                // Nested rules run with the new type already current and listed.
                proceed(this.Scope);

                #endregion Adding type in ignore type list
            }
            catch
            {
            }
            return true;
        }

        /// <param name="moduleKind"></param>
        /// <returns></returns>
        [Matches(WITH_MODULE_KIND)]
        public bool WithModuleKind(string moduleKind, Func<TGenericScopedType, bool> proceed)
        {
            try
            {
                // Later nested rules read this kind. The value stays in Context after proceed
                // returns.
                Context[CONTEXT_CURRENT_MODULE_KIND] = moduleKind;
                proceed(Scope);
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Define if to choose a defined module pool
        /// </summary>
        /// <returns></returns>
        [Matches(IN_MODULE_POOL_X_X_X)]
        public bool InModulePool(int areaId, int islandId, int segmentId, Func<TGenericScopedType, bool> proceed)
        {
            try
            {
                // For example, areaId 1, islandId 2, segmentId 3 give the key
                // Area1.Island2.Segment3.
                var modulePoolName = string.Format(FORMAT_MODULE_POOL_NAME_FOR_SEGMENT, areaId, islandId, segmentId);
                // If the stored pool list is not a Dictionary<string, ModulePoolDataModel>, or the
                // name is absent, the exception is caught. In that case the previous current pool
                // is kept and proceed is skipped.
                Context[CONTEXT_CURRENT_MODULE_POOL] = (((Context[CONTEXT_MODULE_POOL_LIST])) as Dictionary<string, ModulePoolDataModel>)[modulePoolName];

                // A null proceed just selects the pool.
                if (proceed != null)
                {
                    proceed(Scope);
                }
            }
            catch
            {
            }
            return true;
        }

        /// <returns></returns>
        [Matches(IN_MODULE_POOL_X_X)]
        public bool InModulePool(int areaId, int dropId, Func<TGenericScopedType, bool> proceed)
        {
            try
            {
                // For example, areaId 2, dropId 5 give the key Area2.Drop5.
                var modulePoolName = string.Format(FORMAT_MODULE_POOL_NAME_FOR_DROP, areaId, dropId);
                // Same lookup as the segment overload. Failures leave the current pool unchanged
                // and skip proceed.
                Context[CONTEXT_CURRENT_MODULE_POOL] = (((Context[CONTEXT_MODULE_POOL_LIST])) as Dictionary<string, ModulePoolDataModel>)[modulePoolName];

                if (proceed != null)
                {
                    proceed(Scope);
                }
            }
            catch
            {
            }
            return true;
        }

        [Matches(USING_AUTOMATIC_SELECTION)]
        public bool UsingAutomaticSelection()
        {
            // No try block here. The flag is only ever set to true by this handler, and
            // GenerateCategory clears it per category.
            Context[CONTEXT_USING_AUTOMATIC_SELECTION] = true;
            return true;
        }

        [Matches(WITH_X_CHANNELS)]
        public bool With_X_Channels(int channelCount, Func<TGenericScopedType, bool> proceed)
        {
            try
            {
                // Stored before proceed so nested rules can read the channel count.
                Context[CONTEXT_CHANNEL_COUNT] = channelCount;
                proceed(Scope);
            }
            catch
            {
            }
            return true;
        }

        #endregion Rules definition

        #region Getter

        /// <summary>
        /// Get a cpu
        /// </summary>
        /// <returns></returns>
        protected IModulePackage GetCpu()
        {
            // The package always has quantity 1 and starts from the plain CPU reference in
            // Context.
            var cpu = new ModulePackageDataModel
            {
                Reference = Context.Get<string>(CONTEXT_CPU_REFERENCE),
                Quantity = 1
            };

            // When the ruggedized flag is set, reads Module from the package built from the plain
            // reference and replaces the reference with that module's RuggedizedReference.
            if (Context.Get<bool>(CONTEXT_IS_RUGGEDIZED))
            {
                cpu.Reference = cpu.Module.RuggedizedReference;
            }

            return cpu;
        }

        #endregion Getter
    }
}
