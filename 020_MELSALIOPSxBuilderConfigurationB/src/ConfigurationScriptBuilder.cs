/*
 * Turns a control-unit configuration model into indented text scripts built with QueryBuilder, in
 * two forms. ConvertModelToFlatGenerationScript first writes Create lines that declare each area
 * with its drops, islands, segments and module pools. It then writes Generate blocks that walk the
 * visible category groups, categories and fields, emitting module, accessory and With lines aimed
 * at those pools. ConvertModelToTopologyGenerationScript writes Create lines for the racks,
 * segments and pools already in the data model, followed by Using blocks of Copy rules. Each
 * helper returns its own builder, whose text the caller appends, and flat generation writes the
 * area numbers it assigns back onto the area objects.
 */
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.script;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Plant.Script;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    /// <summary>
    /// Push and Pop calls bracket each nested block. A helper that builds a separate builder starts
    /// it at the caller's Level, so the text it returns lines up with the caller's text when
    /// appended.
    /// </summary>
    public class ConfigurationScriptBuilder
    {
        #region Constants

        //
        // ModulePool keywords
		public const string CREATE_CONTROL_UNIT_X = "Create ControlUnit '{0}'";
        public const string CREATE_LOCAL_AREA = "Create LocalArea";
        public const string CREATE_REMOTE_AREA_X = "Create RemoteArea {0}";
        public const string CREATE_DISTRIBUTED_AREA_X = "Create DistributedArea {0}";
        public const string CREATE_CATEGORY_GROUP_X = "Create CategoryGroup '{0}'";
        public const string CREATE_CATEGORY_X = "Create Category '{0}'";
        public const string WITH_CATEGORY_GROUP_X = "With CategoryGroup '{0}'";
        public const string WITH_CATEGORY_X = "With Category '{0}'";
        public const string CREATE_DROP_X = "Create Drop {0}";
        public const string CREATE_ISLAND_X = "Create Island {0}";
        public const string CREATE_SEGMENT_X = "Create Segment {0}";
        public const string CREATE_RACK_X = "Create Rack {0}";
        /// <summary>
        /// These pool names are addressed again in Generate blocks through the In ModulePool
        /// formats below, which spell the same 'Area..Island..Segment' and 'Area..Drop' patterns.
        /// For example, area 3, island 0, segment 2 gives 'Area3.Island0.Segment2' in both.
        /// </summary>
        public const string CREATE_MODULE_POOL_FOR_SEGMENT_X_X_X = "Create ModulePool 'Area{0}.Island{1}.Segment{2}'";
        public const string CREATE_MODULE_POOL_FOR_RACK_X_X_X = "Create ModulePool 'Area{0}.Drop{1}.Rack{2}'";
        public const string CREATE_MODULE_POOL_X_X = "Create ModulePool 'Area{0}.Drop{1}'";
        public const string CREATE_MODULE = "Create Module";
        public const string WITH_X_X_QUOTED = "With {0} '{1}'";
        public const string WITH_X_X = "With {0} {1}";
        public const string WITH_X = "With {0}";
        public const string WITH_REFERENCE_X = "With Reference '{0}'";
        public const string WITH_CPU_REFERENCE_X = "With CpuReference '{0}'";
        public const string DUPLICATE_AREA_CONTENT = "Duplicate Area Content";
        public const string WITH_QUANTITY_X = "With Quantity {0}";
        public const string WITH_TYPE_X = "With Type '{0}'";
        public const string WHEN_CURRENT_REACHES_X = "When current reaches '{0}'";
        public const string WITH_X_CHANNELS = "With {0} channels";
        public const string WITH_MODULE_KIND = "With Kind '{0}'";
        public const string WITH_AREA_NAME = "With Name '{0}'";
        public const string WITH_AREA_COMMENT = "With Comment '{0}'";

        public const string AUTOMATIC_SELECTION_KEY = "IsAutomaticSelectionEnabled";

        /// <summary>
        /// Written after the package reference lines of a module block when automatic selection is
        /// on, and followed by the global channel count.
        /// </summary>
        public const string USING_AUTOMATIC_SELECTION = "With IsAutomaticSelectionEnabled 'True'";

        /// <summary>
        /// Name of the integer field holding the global channel count. The drop path reads it from
        /// the category, and the integer branch leaves it out of field output, so it only appears
        /// as the With N channels line of an automatic module.
        /// </summary>
        public const string GLOBAL_IO_COUNT_KEY = "GlobalChannelCount";

        //
        // KBLang instructions
        public const string GENERATE_LOCAL_AREA = "Generate LocalArea";
        public const string GENERATE_REMOTE_AREA_X = "Generate RemoteArea {0}";
        public const string GENERATE_DISTRIBUTED_AREA_X = "Generate DistributedArea {0}";
        public const string GENERATE_CATEGORY_GROUP_X = "Generate CategoryGroup '{0}'";
        public const string GENERATE_CATEGORY_X = "Generate Category '{0}'";
        public const string GENERATE_SEGMENT_X = "Generate Segment {0}";
        public const string GENERATE_DROP_X = "Generate Drop {0}";
        public const string GENERATE_MODULE = "Generate Module";
        public const string GENERATE_ACCESSORY = "Generate Accessory";

        public const string USING_CONTROL_UNIT_X = "Using ControlUnit '{0}'";
        /// <summary>
        /// Using lines open the topology body blocks that select an existing area, drop, rack,
        /// island or segment before its Copy rules.
        /// </summary>
        public const string USING_LOCAL_AREA = "Using LocalArea";
        public const string USING_REMOTE_AREA_X = "Using RemoteArea {0}";
        public const string USING_DISTRIBUTED_AREA_X = "Using DistributedArea {0}";
        public const string USING_ISLAND_X = "Using Island {0}";
        public const string USING_DROP_X = "Using Drop {0}";
        public const string USING_RACK_X = "Using Rack {0}";
        public const string USING_SEGMENT_X = "Using Segment {0}";

        /// <summary>
        /// Copy {0} Module copies a fixed count of modules, and Copy all Module copies every
        /// matching one. Both take their type filters from the nested With Type lines that follow
        /// them.
        /// </summary>
        public const string COPY_X_MODULES = "Copy {0} Module";
        public const string COPY_ALL_MODULES = "Copy all Module";
        public const string COPY_PRODUCT = "Copy Product";

        public const string CREATE_ACCESSORY = "Create Accessory";
        public const string CREATE_DEVICE = "Create Device";

        /// <summary>
        /// Generate blocks use these lines to point at the pools declared by the Create headers, so
        /// the two name patterns must stay identical.
        /// </summary>
        public const string IN_MODULE_POOL_X_X_X = "In ModulePool 'Area{0}.Island{1}.Segment{2}'";
        public const string IN_MODULE_POOL_X_X = "In ModulePool 'Area{0}.Drop{1}'";

        public const string BOOLEAN_TRUE = "True";

        /// <summary>
        /// Flat generation gives each distributed area one island and each local or remote area one
        /// drop, both numbered 0. The distributed topology header also reads only island 0.
        /// </summary>
        public const int DEFAULT_ISLAND_ID = 0;

        public const int DEFAULT_DROP_ID = 0;

        #endregion

        #region Script Generation

        private string _generationScenario = string.Empty;

        /// <summary>
        /// Writes the Generate Module blocks for one segment or drop. With automatic selection off,
        /// it opens one block per package with a nonzero quantity, holding the pool, the reference
        /// and a channel count or quantity. With it on, it opens a single block at the first
        /// package and lists every package's reference inside it without counts. After the loop it
        /// closes that block with the automatic flag, globalQuantity as channels and, for
        /// distributed pools, the module kind. index is the segment number when isDistributed is
        /// true, and the drop number otherwise.
        /// </summary>
        private void GenerateModule<T>(IQueryBuilder query, IAreaConfiguration area, IEnumerable<IPackageField<T>> packageList, bool automaticSelectionEnabled, bool isDistributed, int index, int globalQuantity = 0, string moduleKind = null) where T : MELSALIO.PSxBuilder.Interface.Product.IProductPackage
        {
            // Materialised once because the list is enumerated twice, by FirstOrDefault and by the
            // loop. firstPackage must be the same instance the loop later reaches for the
            // reference comparison.
            var packageListEnumerable = packageList as IList<IPackageField<T>> ?? packageList.ToList();
            var firstPackage = packageListEnumerable.FirstOrDefault();
            foreach (var package in packageListEnumerable)
            {
                //
                // Skip package selection if empty
                if (automaticSelectionEnabled == false)
                {
                    var packageValue = package.Value;
                    if (packageValue.Quantity == 0)
                    {
                        // Skip package if empty
                        continue;
                    }
                }

                //
                // Skip empty module pool
                if (automaticSelectionEnabled == false || firstPackage == package)
                {
                    // In automatic mode this runs only for the first package, so all references
                    // share one block; the Pop that closes it is the one after the loop.
                    query.AppendLine(GENERATE_MODULE);
                    query.Push();

                    if (isDistributed)
                    {
                        // Distributed pools are addressed by area, island 0 and segment index. For
                        // example, area 3 and segment 2 give In ModulePool
                        // 'Area3.Island0.Segment2', the pool declared by the distributed flat
                        // header.
                        query.AppendLine(IN_MODULE_POOL_X_X_X, area.Id, DEFAULT_ISLAND_ID, index);
                    }
                    else
                    {
                        // Local and remote pools are addressed by area and drop, for example
                        // 'Area1.Drop0' for remote area 1.
                        query.AppendLine(IN_MODULE_POOL_X_X, area.Id, index);
                    }
                }

                if (package != null)
                {
                    query.AppendLine(WITH_REFERENCE_X, package.Value.Reference);

                    //
                    // If automatic selection is enabled, module quantity is not required
                    if (automaticSelectionEnabled == true)
                    {
                        // Continuing here skips the Pop below, which keeps the shared module block
                        // open for the next package's reference line.
                        continue;
                    }

                    /*Do not use the value type name because of unity generic type. The value is encapsulate in a NTypeFieldValue when using dependency injection, so we are always match the same type*/

                    String typeName = typeof(T).Name;
                    String iChannelPackageName = typeof(IChannelPackage).Name;
                    String iProductPackageName = typeof(IProductPackage).Name;

                    if (typeName == iChannelPackageName || typeName == iProductPackageName)
                    {
                        // Channel packages state their size as 'With N channels' and product
                        // packages as 'With Quantity N'; for any other T neither line is written.
                        // For example, a channel package of 16 gives 'With 16 channels'.
                        query.AppendLine(typeName == iChannelPackageName ? WITH_X_CHANNELS : WITH_QUANTITY_X, package.Value.Quantity);
                    }
                }

                // In manual mode this closes the block opened above for the current package.
                query.Pop();
            }

            //
            // If automatic selection is enabled, GlobalIO is mandatory
            // It is only required in distributed mode associated to Kind
            if (automaticSelectionEnabled == true)
            {
                query.AppendLine(USING_AUTOMATIC_SELECTION);
                // Callers return before reaching this method when automatic mode is on and the
                // global quantity is zero, so the channel count written here is nonzero for both
                // segments and drops.
                query.AppendLine(WITH_X_CHANNELS, globalQuantity);
                if (isDistributed == true)
                {
                    // Only the automatic-segment path passes a moduleKind; drops never do, and
                    // they are not distributed anyway.
                    query.AppendLine(WITH_MODULE_KIND, moduleKind);
                }
                query.Pop();
            }
        }

        /// <summary>
        /// Wraps the modules of one distributed segment in a Generate Segment block, or writes
        /// nothing. In manual mode a segment is skipped when all its packages have quantity zero,
        /// and because All is true for an empty list, an empty segment is skipped too. In automatic
        /// mode it is skipped only when globalQuantity is zero. For example, manual quantities
        /// [0,0] give no output, and [0,4] give one module.
        /// </summary>
        private void GenerateSegment<T>(IQueryBuilder query, IAreaConfiguration area, ISegmentField<T> segment, bool automaticSelectionEnabled, int globalQuantity = 0, string moduleKind = null) where T : MELSALIO.PSxBuilder.Interface.Product.IProductPackage
        {
            var allElementListOfZeroQuantity = segment.Value.All(pc => pc.Value.Quantity == 0);

            if (allElementListOfZeroQuantity == true && automaticSelectionEnabled == false)
            {
                return;
            }

            if (automaticSelectionEnabled == true && globalQuantity == 0)
            {
                return;
            }

            query.AppendLine(GENERATE_SEGMENT_X, segment.Index);
            query.Push();

            // isDistributed is true, so the pool is named by island and segment, with the
            // segment's own Index as the segment number.
            this.GenerateModule(query, area, segment.Value, automaticSelectionEnabled, true, segment.Index, globalQuantity, moduleKind);

            query.Pop();
        }

        /// <summary>
        /// Applies the same skip rules as GenerateSegment, but to the single drop of a local or
        /// remote area. It writes Generate Drop 0 and sends the packages to pool 'Area{id}.Drop0'
        /// with isDistributed false, so no module kind is ever written.
        /// </summary>
        private void GenerateDrop<T>(IQueryBuilder query, IAreaConfiguration area, IEnumerable<IPackageField<T>> packageList, bool automaticSelectionEnabled, int globalQuantity = 0) where T : MELSALIO.PSxBuilder.Interface.Product.IProductPackage
        {
            var packageListEnumerable = packageList as IList<IPackageField<T>> ?? packageList.ToList();
            var allElementListOfZeroQuantity = packageListEnumerable.All(pc => pc.Value.Quantity == 0);
            if (allElementListOfZeroQuantity == true && automaticSelectionEnabled == false)
            {
                return;
            }

            if (automaticSelectionEnabled == true && globalQuantity == 0)
            {
                return;
            }

            query.AppendLine(GENERATE_DROP_X, DEFAULT_DROP_ID);
            query.Push();

            this.GenerateModule(query, area, packageListEnumerable, automaticSelectionEnabled, false, DEFAULT_DROP_ID, globalQuantity);

            query.Pop();
        }

        /// <summary>
        /// Convert the field model into flat script.
        /// </summary>
        private void ConvertFieldModelToFlatGenerationScript(IQueryBuilder query, IAreaConfiguration area, ICategoryConfiguration category, IFieldConfigurationModel field)
        {
            //
            // Skip invisible fields
            if (field.IsVisible == false)
            {
                return;
            }

            //
            // Filter
            if (field.Association.Field == "AutomaticGenerationProfile")
            {
                // The generation profile field writes nothing itself; the automatic branches read
                // it from the category by name instead.
                return;
            }

            //
            // Filter
            if (field.Association.Field == "IsVisible" )
            {
                return;
            }

            // Comment, CPU, CRA and Ethernet-rack fields are also left out of field output. For
            // the local area, the CPU is written once instead, as With CpuReference, by
            // GenerateAreaFlat.
            if (field.Association.Field == "Comment")
            {
                return;
            }

            if (field.Association.Field == "CPU")
            {
                return;
            }

            if (field.Association.Field == "CRA")
            {
                return;
            }

            if (field.Association.Field == "IsEthernetRack")
            {
                return;
            }

            // When a field matches several interfaces, the first matching test wins. Automatic
            // segments are on only when the category's AutomaticGenerationProfile value is exactly
            // 'Automatic', and they take their global count and kind from the segment field
            // itself.
            if (field is IAutomaticSegmentField)
            {
                var segment = (IAutomaticSegmentField)field;
                var automaticSelectionEnabled = category.GetFieldValueOrDefault<string>("AutomaticGenerationProfile") == "Automatic";
                this.GenerateSegment(query, area, segment, automaticSelectionEnabled, segment.GlobalQuantity, segment.ModuleKind);
            }
            else if (field is ISegmentField<IChannelPackage>)
            {
                var segment = (ISegmentField<IChannelPackage>)field;
                // Plain channel-package segments are always generated in manual mode.
                this.GenerateSegment(query, area, segment, false);
            }
            else if (field is IAutomaticChannelPackageSegmentListField)
            {
                var autoList = (IAutomaticChannelPackageSegmentListField)field;
                foreach (var segment in autoList.Value)
                {
                    // Each element goes back through this method, so the visibility and name
                    // filters and the branch dispatch apply to it just as they do to a top-level
                    // field.
                    ConvertFieldModelToFlatGenerationScript(query, area, category, segment);
                }
            }
            else
            {
                // This test is outside the else-if chain. A product-selection segment writes its
                // selection line and then falls through to the tests below, which may add more
                // output for the same field.
                if (field is IProductSelectionSegmentField)
                {
                    var productSelection = (IProductSelectionSegmentField)field;
                    // With no selection, the method returns at once, so the field writes nothing
                    // at all, including any output from the branches below.
                    if (productSelection.SelectedProduct == null)
                    {
                        return;
                    }

                    var product = productSelection.SelectedProduct;
                    if (product != null)
                    {
                        // The association name becomes the keyword; for example, field 'Cable'
                        // with reference 'R1' gives With Cable 'R1'.
                        query.AppendLine(WITH_X_X_QUOTED, productSelection.Association.Field, product.Reference);
                    }
                }

                if (field is IChannelPackageSegmentListField)
                {
                    var segmentList = (IChannelPackageSegmentListField)field;
                    foreach (var ch in segmentList.Value)
                    {
                        ConvertFieldModelToFlatGenerationScript(query, area, category, ch);
                    }
                }
                else if (field is ISegmentField<IProductPackage>)
                {
                    var segment = (ISegmentField<IProductPackage>)field;
                    this.GenerateSegment(query, area, segment, false);
                }
                else if (field is ICanOpenChannelPackageSegmentListField)
                {
                    var cIO = (ICanOpenChannelPackageSegmentListField)field;
                    // An empty list writes nothing. Otherwise each segment goes straight to
                    // GenerateSegment in manual mode, without passing back through the filters.
                    if (cIO.Value.Any() == false)
                    {
                        return;
                    }

                    foreach (var segment in cIO.Value)
                    {
                        this.GenerateSegment(query, area, segment, false);
                    }
                }
                else if (field is IProductPackageSegmentListField)
                {
                    var ppc = (IProductPackageSegmentListField)field;
                    foreach (var segment in ppc.Value)
                    {
                        ConvertFieldModelToFlatGenerationScript(query, area, category, segment);
                    }
                }
                else if (field is IChannelPackageListField)
                {
                    // The drop's mode and global channel count come from sibling fields of the
                    // category, read by name. If automatic mode is on while the count is 0,
                    // GenerateDrop writes nothing.
                    var automaticSelectionEnabled = category.GetFieldValueOrDefault<string>("AutomaticGenerationProfile") == "Automatic";
                    var globalQuantity = category.GetFieldValueOrDefault<int>(GLOBAL_IO_COUNT_KEY);
                    var icpf = (IChannelPackageListField)field;

                    this.GenerateDrop(query, area, icpf.Value, automaticSelectionEnabled, globalQuantity);
                }
                else if (field is IProductSelectorField)
                {
                    var psf = (IProductSelectorField)field;
                    // A selector with no value, or with a value whose reference is null, writes
                    // nothing.
                    if (psf.Value == null)
                    {
                        return;
                    }
                    var product = psf.Value.Reference;
                    if (product == null)
                    {
                        return;
                    }
                    // The quantity is written one level deeper than the selector line, for example
                    // With Field 'Ref' followed by an indented With Quantity 2.
                    query.AppendLine(WITH_X_X_QUOTED, psf.Association.Field, product);
                    query.Push();
                    query.AppendLine(WITH_QUANTITY_X, psf.Value.Quantity);
                    query.Pop();
                }
                else if (field is IProductPackageSelectionField)
                {
                    var product = (IProductPackageSelectionField)field;
                    var catalogItem = product.SelectedProduct;
                    if (catalogItem != null)
                    {
                        query.AppendLine(WITH_X_X_QUOTED, product.Association.Field, catalogItem.Reference);
                    }
                }
                else if (field is IProductPackageListField)
                {
                    var pplf = (IProductPackageListField)field;
                    // Product package lists always go to the drop in manual mode.
                    this.GenerateDrop(query, area, pplf.Value, false);
                }
                else if (field is ICableSegmentListField)
                {
                    var etf = (ICableSegmentListField)field;
                    if (etf.Value.Any() == false)
                    {
                        return;
                    }

                    // Only the entries of SelectedProducts are written, each as an accessory in
                    // its own Generate Segment block keyed by the segment's Index. Value only
                    // decides whether anything is written at all.
                    foreach (var item in etf.SelectedProducts)
                    {
                        query.AppendLine(GENERATE_SEGMENT_X, item.Key.Index);
                        query.Push();
                        query.AppendLine(GENERATE_ACCESSORY);
                        query.Push();
                        query.AppendLine(WITH_REFERENCE_X, item.Value.Reference);
                        query.Pop();
                        query.Pop();
                    }
                }
                else if (field is IBooleanField)
                {
                    var bf = (IBooleanField)field;
                    // False flags are left out, and a true flag is written as the text 'True'.
                    if (bf.Value)
                    {
                        query.AppendLine(WITH_X_X_QUOTED, field.Association.Field, BOOLEAN_TRUE);
                    }
                }
                else if (field is IStringField)
                {
                    var sf = (IStringField)field;
                    // String values are written unconditionally, unlike booleans and integers.
                    query.AppendLine(WITH_X_X_QUOTED, field.Association.Field, sf.Value);
                }
                else if (field is IStringSelectionField)
                {
                    var sf = (IStringSelectionField)field;
                    query.AppendLine(WITH_X_X_QUOTED, field.Association.Field, sf.Value);
                }
                else if (field is IIntegerField)
                {
                    var intero = (IIntegerField)field;
                    /* The masterfield, do not use it */
                    if (field.Association.Field == GLOBAL_IO_COUNT_KEY)
                    {
                        return;
                    }

                    // Zero and negative integers are omitted; for example, a value of 8 for
                    // association 'Count' gives With Count 8.
                    if (intero.Value > 0)
                    {
                        query.AppendLine(WITH_X_X, field.Association.Field, intero.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Declares the local area with one drop and one pool, 'Area0.Drop0'. It also sets area.Id
        /// to 0, the number GenerateModule later writes into this area's In ModulePool lines. Level
        /// 1 places the block one step under the Create ControlUnit line.
        /// </summary>
        private QueryBuilder CreateAreaFlatHeader(ILocalAreaConfiguration area)
        {
            var query = new QueryBuilder('\t') { Level = 1 };
            area.Id = 0;
            query.AppendLine(CREATE_LOCAL_AREA);
            query.Push();

            query.AppendLine(CREATE_DROP_X, DEFAULT_DROP_ID);
            query.Push();

            query.AppendLine(CREATE_MODULE_POOL_X_X, area.Id, DEFAULT_ISLAND_ID);
            query.Pop();

            query.Pop();

            return query;
        }

        /// <summary>
        /// Numbers the remote areas consecutively from startId, overwriting their Id, and advances
        /// startId through ref so the distributed header continues the sequence. For example,
        /// startId 1 with two remote areas gives Ids 1 and 2 and pools 'Area1.Drop0' and
        /// 'Area2.Drop0', and leaves startId at 3.
        /// </summary>
        private QueryBuilder CreateAreaFlatHeader(IEnumerable<IRemoteAreaConfiguration> remoteAreaList, ref int startId)
        {
            var query = new QueryBuilder('\t') { Level = 1 };
            foreach (var remoteArea in remoteAreaList)
            {
                remoteArea.Id = startId++;
                query.AppendLine(CREATE_REMOTE_AREA_X, remoteArea.Id);
                query.Push();

                query.AppendLine(CREATE_DROP_X, DEFAULT_DROP_ID);
                query.Push();

                query.AppendLine(CREATE_MODULE_POOL_X_X, remoteArea.Id, DEFAULT_ISLAND_ID);
                query.Pop();

                query.Pop();
            }

            return query;
        }

        /// <summary>
        /// Continues the same numbering for distributed areas and declares island 0 with segments 1
        /// to SegmentCount, each with its own pool. For example, Id 3 with SegmentCount 2 gives
        /// 'Area3.Island0.Segment1' and 'Area3.Island0.Segment2'. A SegmentCount of 0 gives only
        /// the area and island lines.
        /// </summary>
        private QueryBuilder CreateAreaFlatHeader(IEnumerable<IDistributedAreaConfiguration> distributedAreaList, ref int startId)
        {
            var query = new QueryBuilder('\t') { Level = 1 };
            foreach (var distributed in distributedAreaList)
            {
                distributed.Id = startId++;
                query.AppendLine(CREATE_DISTRIBUTED_AREA_X, distributed.Id);
                query.Push();

                query.AppendLine(CREATE_ISLAND_X, DEFAULT_ISLAND_ID);
                query.Push();

                for (var index = 0; index < distributed.SegmentCount; index++)
                {
                    // Segments are numbered from 1, so segment fields whose Index is 1-based
                    // address these pools.
                    query.AppendLine(CREATE_SEGMENT_X, index + 1);
                    query.Push();

                    query.AppendLine(CREATE_MODULE_POOL_FOR_SEGMENT_X_X_X, distributed.Id, DEFAULT_ISLAND_ID, index + 1);

                    query.Pop();
                }

                query.Pop();
                query.Pop();
            }

            return query;
        }

        /// <summary>
        /// Builds the Generate LocalArea block. It writes a CPU reference line, an optional
        /// Duplicate Area Content line, then one Generate CategoryGroup per visible group and one
        /// Generate Category per visible category. A group or category is kept only if at least one
        /// of its fields produced text.
        /// </summary>
        private QueryBuilder GenerateAreaFlat(IControlUnitConfiguration controlUnit, ILocalAreaConfiguration area)
        {
            var query = new QueryBuilder('\t') { Level = 1 };

            query.AppendLine(GENERATE_LOCAL_AREA);
            query.Push();

            var cpuReference = string.Empty;
            var isHotStanbyCapable = false;

            // The CPU comes from the area field associated with 'CPU', the same field that
            // ConvertFieldModelToFlatGenerationScript filters out of field output.
            IProductPackageSelectionField cpuSelector = area.Fields.Values.FirstOrDefault(f => f.Association.Field == "CPU") as IProductPackageSelectionField;
            if (cpuSelector != null && cpuSelector.SelectedProduct != null)
            {
                cpuReference = cpuSelector.SelectedProduct.Reference;
                // IsHotStandby on the selected product decides whether Duplicate Area Content is
                // written; the fallback CPU below never turns it on.
                isHotStanbyCapable = cpuSelector.SelectedProduct.GetPropertyValue<bool>("IsHotStandby");
            }
            else
            {
                /** Get CPU default if no selection set (can occure if automatic generation) **/
                var defaultCPUValue = ConfigurationBuilder.Instance.GetCompatibleCPUList.FirstOrDefault();
                // With no selection, the first entry of the shared compatible-CPU list is used. If
                // that list is empty, the reference stays empty and With CpuReference '' is
                // written.
                if (defaultCPUValue != null)
                {
                    cpuReference = defaultCPUValue.Reference;
                }
            }

            query.AppendLine(WITH_CPU_REFERENCE_X, cpuReference);

            /** Apply HSBY logic **/
            if (isHotStanbyCapable)
            {
                query.AppendLine(DUPLICATE_AREA_CONTENT);
            }

            foreach (var groupConfiguration in area.CategoryGroups)
            {
                if (groupConfiguration.IsVisible == false)
                {
                    continue;
                }

                bool hasLineInScript = false;
                // Groups and categories are built in separate builders started at the parent's
                // Level. Their text therefore nests correctly when appended, and it can be
                // discarded when no field wrote anything.
                var groupQuery = new QueryBuilder('\t') { Level = query.Level };
                groupQuery.AppendLine(GENERATE_CATEGORY_GROUP_X, groupConfiguration.Name);
                groupQuery.Push();
                foreach (var catConfiguration in groupConfiguration.Categories)
                {
                    if (catConfiguration.IsVisible == false)
                    {
                        continue;
                    }

                    bool hasLineInSubScript = false;
                    var subQuery = new QueryBuilder('\t') { Level = groupQuery.Level };
                    subQuery.AppendLine(GENERATE_CATEGORY_X, catConfiguration.Name);
                    subQuery.Push();
                    foreach (var field in catConfiguration.Fields)
                    {
                        // Each field gets a fresh builder, so IsEmpty tells whether this one field
                        // produced output.
                        var fieldQuery = new QueryBuilder('\t') { Level = subQuery.Level };
                        ConvertFieldModelToFlatGenerationScript(fieldQuery, area, catConfiguration, field.Value);
                        if (fieldQuery.IsEmpty == false)
                        {
                            hasLineInScript = true;
                            hasLineInSubScript = true;
                            subQuery.Append(fieldQuery.ToString());
                        }
                    }

                    // A category with no output lines is dropped, header included. The group flag
                    // is set at the same points, so a group whose categories all dropped out is
                    // dropped as well.
                    if (hasLineInSubScript)
                    {
                        groupQuery.Append(subQuery.ToString());
                    }

                    subQuery.Pop();
                }
                groupQuery.Pop();

                if (hasLineInScript)
                {
                    query.Append(groupQuery.ToString());
                }
            }

            query.Pop();

            return query;
        }

        /// <summary>
        /// Performs the same group, category and field walk as the local version, repeated for each
        /// remote area in its own Generate RemoteArea block, but without a CPU line. The Ids
        /// written here are the ones set by the remote header, so that header must be built first.
        /// </summary>
        private QueryBuilder GenerateAreaFlat(IControlUnitConfiguration controlUnit, IEnumerable<IRemoteAreaConfiguration> remoteAreaList)
        {
            var query = new QueryBuilder('\t') { Level = 1 };

            foreach (var remoteArea in remoteAreaList)
            {
                query.AppendLine(GENERATE_REMOTE_AREA_X, remoteArea.Id);
                query.Push();

                foreach (var groupConfiguration in remoteArea.CategoryGroups)
                {
                    if (groupConfiguration.IsVisible == false)
                    {
                        continue;
                    }

                    bool hasLineInScript = false;
                    var groupQuery = new QueryBuilder('\t') { Level = query.Level };
                    groupQuery.AppendLine(GENERATE_CATEGORY_GROUP_X, groupConfiguration.Name);
                    groupQuery.Push();
                    foreach (var catConfiguration in groupConfiguration.Categories)
                    {
                        if (catConfiguration.IsVisible == false)
                        {
                            continue;
                        }

                        bool hasLineInSubScript = false;
                        var subQuery = new QueryBuilder('\t') { Level = groupQuery.Level };
                        subQuery.AppendLine(GENERATE_CATEGORY_X, catConfiguration.Name);
                        subQuery.Push();
                        foreach (var field in catConfiguration.Fields)
                        {
                            var fieldQuery = new QueryBuilder('\t') { Level = subQuery.Level };
                            // Passing the remote area lets GenerateModule name pools after this
                            // area's Id.
                            ConvertFieldModelToFlatGenerationScript(fieldQuery, remoteArea, catConfiguration, field.Value);
                            if (fieldQuery.IsEmpty == false)
                            {
                                hasLineInScript = true;
                                hasLineInSubScript = true;
                                subQuery.Append(fieldQuery.ToString());
                            }
                        }

                        if (hasLineInSubScript)
                        {
                            groupQuery.Append(subQuery.ToString());
                        }

                        subQuery.Pop();
                    }
                    groupQuery.Pop();

                    if (hasLineInScript)
                    {
                        query.Append(groupQuery.ToString());
                    }
                }

                query.Pop();
            }

            return query;
        }

        /// <summary>
        /// Performs the same walk for distributed areas. Segment fields address the pools that the
        /// distributed header declared with the same area Id and segment numbers.
        /// </summary>
        private QueryBuilder GenerateAreaFlat(IControlUnitConfiguration controlUnit, IEnumerable<IDistributedAreaConfiguration> distributedAreaList)
        {
            var query = new QueryBuilder('\t') { Level = 1 };

            foreach (var distributedArea in distributedAreaList)
            {
                query.AppendLine(GENERATE_DISTRIBUTED_AREA_X, distributedArea.Id);
                query.Push();

                foreach (var groupConfiguration in distributedArea.CategoryGroups)
                {
                    if (groupConfiguration.IsVisible == false)
                    {
                        continue;
                    }

                    bool hasLineInScript = false;
                    var groupQuery = new QueryBuilder('\t') { Level = query.Level };
                    groupQuery.AppendLine(GENERATE_CATEGORY_GROUP_X, groupConfiguration.Name);
                    groupQuery.Push();
                    foreach (var catConfiguration in groupConfiguration.Categories)
                    {
                        if (catConfiguration.IsVisible == false)
                        {
                            continue;
                        }

                        bool hasLineInSubScript = false;
                        var subQuery = new QueryBuilder('\t') { Level = groupQuery.Level };
                        subQuery.AppendLine(GENERATE_CATEGORY_X, catConfiguration.Name);
                        subQuery.Push();
                        foreach (var field in catConfiguration.Fields)
                        {
                            var fieldQuery = new QueryBuilder('\t') { Level = subQuery.Level };
                            ConvertFieldModelToFlatGenerationScript(fieldQuery, distributedArea, catConfiguration, field.Value);
                            if (fieldQuery.IsEmpty == false)
                            {
                                subQuery.Append(fieldQuery.ToString());
                                hasLineInScript = true;
                                hasLineInSubScript = true;
                            }
                        }

                        if (hasLineInSubScript)
                        {
                            groupQuery.Append(subQuery.ToString());
                        }

                        subQuery.Pop();
                    }
                    groupQuery.Pop();

                    if (hasLineInScript)
                    {
                        query.Append(groupQuery.ToString());
                    }
                }

                query.Pop();
            }

            return query;
        }

        /// <summary>
        /// Convert the control unit model into flat sript.
        /// </summary>
        /// <param name="controlUnit"></param>
        /// <returns></returns>
        public QueryBuilder ConvertModelToFlatGenerationScript(ControlUnitDataModel controlUnit)
        {
            // The root builder starts at the default level, and every area block is built at Level
            // 1 and appended under the Create ControlUnit line.
            var query = new QueryBuilder('\t');
            // Remote and distributed numbering starts at 1 because the local area takes 0.
            int startId = 1;

			query.AppendLine(CREATE_CONTROL_UNIT_X, controlUnit.Name);
            query.Push();

            // Only the first local area is used, and it is not filtered by visibility. Hidden
            // remote and distributed areas are left out of both the headers and the Generate
            // blocks.
            var localArea = controlUnit.AutomaticConfiguration.Areas.OfType<ILocalAreaConfiguration>().FirstOrDefault();
            var remoteAreaList = controlUnit.AutomaticConfiguration.Areas.OfType<IRemoteAreaConfiguration>().Where(a => a.IsVisible == true).ToList();
            var distributedAreaList = controlUnit.AutomaticConfiguration.Areas.OfType<IDistributedAreaConfiguration>().Where(a => a.IsVisible == true).ToList();
            var areaList = controlUnit.AutomaticConfiguration.Areas.ToList();

            //
            // When converting AreaConfiguration we need to rename Area ID
            localArea.Id = 0;
            foreach (var area in remoteAreaList)
            {
                // Ids are first set to each area's position in the full area list, then replaced
                // by the consecutive numbers the headers assign. For example, with areas [local,
                // remote, hidden remote, distributed], the loops set 1 and 3, and the headers then
                // set 1 and 2.
                area.Id = areaList.IndexOf(area);
            }

            foreach (var area in distributedAreaList)
            {
                area.Id = areaList.IndexOf(area);
            }

            // Every Create header block is written before any Generate block. The headers must
            // also run first, because they fix the Ids that the Generate blocks use in pool names.
            query.Append(CreateAreaFlatHeader(localArea).ToString());
            query.Append(CreateAreaFlatHeader(remoteAreaList, ref startId).ToString());
            query.Append(CreateAreaFlatHeader(distributedAreaList, ref startId).ToString());

            // The control unit's AutomaticConfiguration is passed on as the configuration for each
            // area group.
            query.Append(GenerateAreaFlat(controlUnit.AutomaticConfiguration, localArea).ToString());
            query.Append(GenerateAreaFlat(controlUnit.AutomaticConfiguration, remoteAreaList).ToString());
            query.Append(GenerateAreaFlat(controlUnit.AutomaticConfiguration, distributedAreaList).ToString());

            return query;
        }

        #endregion

        #region Topology Generation

        /// <summary>
        /// For each rack of a drop, writes a Create Rack block with its reference and accessories,
        /// followed by a sibling Create ModulePool 'Area{a}.Drop{d}.Rack{r}' block listing the
        /// modules of the rack's associated pool. level lets the caller start this builder at its
        /// own depth.
        /// </summary>
        private QueryBuilder ListModulesFromRackModulePool(int areaId, IDrop drop, int level)
        {
            QueryBuilder query = new QueryBuilder('\t') {Level = level};

            foreach (var rack in drop.RackList)
            {
                query.AppendLine(CREATE_RACK_X, rack.Id);
                query.Push();

                query.AppendLine(WITH_REFERENCE_X, rack.Reference);

                //
                // Accessory list on rack
                foreach (IAccessoryPackage acc in rack.AccessoryPackageListDataModel.Where(package => package.Accessory != null))
                {
                    query.AppendLine(CREATE_ACCESSORY);
                    query.Push();

                    query.AppendLine(WITH_REFERENCE_X, acc.Accessory.Reference);

                    query.Pop();
                }

                query.Pop();
                // The pool line comes after the rack block is closed, so it sits at the same depth
                // as Create Rack rather than inside it.
                query.AppendLine(CREATE_MODULE_POOL_FOR_RACK_X_X_X, areaId, drop.Id, rack.Id);
                query.Push();
                var modulePool = rack.AssociatedModulePool;
                // A rack without an associated pool still gets its ModulePool line, with no
                // modules under it.
                if (modulePool != null)
                {
                    foreach (IModulePackage package in modulePool.ModulePackageList)
                    {
                        query.AppendLine(CREATE_MODULE);
                        query.Push();
                        query.AppendLine(WITH_REFERENCE_X, package.Reference);
                        query.AppendLine(WITH_QUANTITY_X, package.Quantity);
                        // Category group and category are written only as a pair; if either is
                        // null or empty, both are left out.
                        if (!string.IsNullOrEmpty(package.CategoryGroup) && !string.IsNullOrEmpty(package.Category))
                        {
                            query.AppendLine(WITH_CATEGORY_GROUP_X, package.CategoryGroup);
                            query.AppendLine(WITH_CATEGORY_X, package.Category);
                        }

                        foreach (IAccessoryPackage pkg in package.AssociatedAccessoryList)
                        {
                            query.AppendLine(CREATE_ACCESSORY);
                            query.Push();
                            query.AppendLine(WITH_REFERENCE_X, pkg.Accessory.Reference);
                            query.Pop();
                        }

                        query.Pop();
                    }
                }

                query.Pop();
            }

            return query;
        }

        /// <summary>
        /// Declares the local area from the data model, using only its first drop, which is named
        /// and listed with its racks and pools. The area name is read from the drop list at the
        /// index equal to drop.Id, so drop Ids are taken as positions in that list.
        /// </summary>
        private QueryBuilder GenerateAreaTopologyHeader(ControlUnitDataModel controlUnit, ILocalArea area)
        {
            QueryBuilder query = new QueryBuilder('\t') { Level = 1 };
            query.AppendLine(CREATE_LOCAL_AREA);
            query.Push();

            var drop = area.DropList[0];
            query.AppendLine(CREATE_DROP_X, drop.Id);
            query.Push();

            query.AppendLine(WITH_AREA_NAME, area.DropList[drop.Id].AreaName);
            query.Append(ListModulesFromRackModulePool(area.Id, drop, query.Level).ToString());

            query.Pop();
            query.Pop();

            return query;
        }

        /// <summary>
        /// Works like the local header but covers every drop of the remote area, each in its own
        /// Create Drop block under Create RemoteArea.
        /// </summary>
        private QueryBuilder GenerateAreaTopologyHeader(ControlUnitDataModel controlUnit, IRemoteArea area)
        {
            QueryBuilder query = new QueryBuilder('\t') {Level = 1};
            query.AppendLine(CREATE_REMOTE_AREA_X, area.Id);
            query.Push();

            foreach (var drop in area.DropList)
            {
                query.AppendLine(CREATE_DROP_X, drop.Id);
                query.Push();

                query.AppendLine(WITH_AREA_NAME, area.DropList[drop.Id].AreaName);
                query.Append(ListModulesFromRackModulePool(area.Id, drop, query.Level).ToString());

                query.Pop();
            }

            query.Pop();

            return query;
        }

        /// <summary>
        /// Declares island 0 of a distributed area with its name and, for each segment, a pool
        /// listing modules, accessories and devices. Each pool is read at position segment.Id - 1,
        /// so segment Ids are taken as 1-based positions, matching the flat header's numbering.
        /// Only island 0 is written here, although GenerateTopology walks every island.
        /// </summary>
        private QueryBuilder GenerateAreaTopologyHeader(ControlUnitDataModel controlUnit, IDistributedArea area)
        {
            QueryBuilder query = new QueryBuilder('\t') {Level = 1};
            query.AppendLine(CREATE_DISTRIBUTED_AREA_X, area.Id);
            query.Push();
            int IslandID = DEFAULT_ISLAND_ID;

            query.AppendLine(CREATE_ISLAND_X, IslandID);
            query.Push();

            query.AppendLine(WITH_AREA_NAME, area.IslandList[IslandID].AreaName);

            foreach (var segment in area.IslandList[IslandID].SegmentList)
            {
                query.AppendLine(CREATE_SEGMENT_X, segment.Id);
                query.Push();

                query.AppendLine(CREATE_MODULE_POOL_FOR_SEGMENT_X_X_X, area.Id, IslandID, segment.Id);
                query.Push();
                var modulePool = area.IslandList[IslandID].SegmentList[segment.Id-1].AssociatedModulePool;
                // The module list is skipped when the pool is missing, its list is null or the
                // list is empty; the Create ModulePool line is written in every case.
                if (modulePool != null && modulePool.ModulePackageList != null && modulePool.ModulePackageList.Count != 0)
                {
                    foreach (IModulePackage package in modulePool.ModulePackageList)
                    {
                        query.AppendLine(CREATE_MODULE);
                        query.Push();
                        // Here the reference comes from package.Module and accessory references
                        // from pkg.Object. The rack path instead reads package.Reference and
                        // Accessory.
                        query.AppendLine(WITH_REFERENCE_X, package.Module.Reference);
                        query.AppendLine(WITH_QUANTITY_X, package.Quantity);
                        if (!string.IsNullOrEmpty(package.CategoryGroup) && !string.IsNullOrEmpty(package.Category))
                        {
                            query.AppendLine(WITH_CATEGORY_GROUP_X, package.CategoryGroup);
                            query.AppendLine(WITH_CATEGORY_X, package.Category);
                        }

                        foreach (IAccessoryPackage pkg in package.AssociatedAccessoryList)
                        {
                            query.AppendLine(CREATE_ACCESSORY);
                            query.Push();
                            query.AppendLine(WITH_REFERENCE_X, pkg.Object.Reference);
                            query.Pop();
                        }

                        // Devices are written with their quantity only, without a reference.
                        foreach (IProductPackage pkg in package.AssociatedDeviceList)
                        {
                            query.AppendLine(CREATE_DEVICE);
                            query.Push();
                            query.AppendLine(WITH_QUANTITY_X, pkg.Quantity);
                            query.Pop();
                        }

                        query.Pop();
                    }
                }

                // Closes the ModulePool and Segment blocks opened for this segment.
                query.Pop();
                query.Pop();
            }

            query.Pop();
            query.Pop();

            return query;
        }

        /// <summary>
        /// Starts the topology script with Create ControlUnit and appends one header block per
        /// area, in PartialAreaListDataModel order and chosen by runtime type. Areas of none of the
        /// three types are skipped.
        /// </summary>
        private QueryBuilder GenerateTopologyHeader(ControlUnitDataModel controlUnit)
        {
            QueryBuilder query = new QueryBuilder('\t');
            query.AppendLine(CREATE_CONTROL_UNIT_X, controlUnit.Name);
            query.Push();

            foreach (var area in controlUnit.PartialAreaListDataModel)
            {
                if (area is ILocalArea)
                {
                    query.Append(GenerateAreaTopologyHeader(controlUnit, area as ILocalArea).ToString());
                }
                else if (area is IRemoteArea)
                {
                    query.Append(GenerateAreaTopologyHeader(controlUnit, area as IRemoteArea).ToString());
                }
                else if (area is IDistributedArea)
                {
                    query.Append(GenerateAreaTopologyHeader(controlUnit, area as IDistributedArea).ToString());
                }
            }

            return query;
        }

        /// <summary>
        /// Writes the Copy rules for the first drop of the local area. For each rack the rules come
        /// in a fixed order: all power supplies, one CPU, all communication and specialist modules
        /// of the listed types, all digital and analog modules, and one rack extender on every rack
        /// but the last. The drop's miscellaneous products follow as Copy Product lines with
        /// reference and quantity.
        /// </summary>
        private QueryBuilder GenerateTopology(ControlUnitDataModel controlUnit, ILocalArea area)
        {
            QueryBuilder query = new QueryBuilder('\t') { Level = 1 };

            query.AppendLine(USING_LOCAL_AREA);
            query.Push();

            var drop = area.DropList[0];
            query.AppendLine(USING_DROP_X, drop.Id);
            query.Push();

            foreach (var rack in drop.RackList)
            {
                query.AppendLine(USING_RACK_X, rack.Id);
                query.Push();

                query.AppendLine(COPY_ALL_MODULES);
                query.Push();
                query.AppendLine(WITH_TYPE_X, "POWER_SUPPLY_MODULE");
                query.Pop();

                query.AppendLine(COPY_X_MODULES, 1);
                query.Push();
                query.AppendLine(WITH_TYPE_X, "CPU_MODULE");
                query.Pop();

                query.AppendLine(COPY_ALL_MODULES);
                query.Push();
                query.AppendLine(WITH_TYPE_X, "ETHERNET_FIBER_COMMUNICATION_MODULE");
                query.AppendLine(WITH_TYPE_X, "ETHERNET_COMMUNICATION_SWITCH_MODULE");
                query.AppendLine(WITH_TYPE_X, "CANOPEN_COMMUNICATION_MODULE");
                query.AppendLine(WITH_TYPE_X, "ETHERNET_COMMUNICATION_MODULE");
                query.AppendLine(WITH_TYPE_X, "WIFI_ETHERNET_COMMUNICATION_MODULE");
                query.AppendLine(WITH_TYPE_X, "MODBUS_GATEWAY_COMMUNICATION_MODULE");
                query.AppendLine(WITH_TYPE_X, "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE");
                query.AppendLine(WITH_TYPE_X, "HART_ANALOGIC_MODULE");
                query.AppendLine(WITH_TYPE_X, "SSI_ENCODER_MODULE");
                query.AppendLine(WITH_TYPE_X, "COUNTING_MODULE");
                query.AppendLine(WITH_TYPE_X, "ASI_COMMUNICATION_MODULE");
                query.AppendLine(WITH_TYPE_X, "MOTION_MODULE");
                query.Pop();

                query.AppendLine(COPY_ALL_MODULES);
                query.Push();
                query.AppendLine(WITH_TYPE_X, "DIGITAL_MODULE");
                query.AppendLine(WITH_TYPE_X, "ANALOGIC_MODULE");
                query.Pop();

                // Racks are compared by reference with the last list entry, so a drop with one
                // rack gets no extender rule.
                if (rack != drop.RackList.Last())
                {
                    query.AppendLine(COPY_X_MODULES, 1);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "RACK_EXTENDER_MODULE");
                    query.Pop();
                }

                query.Pop();
            }

            if (drop.MiscProductList.Count != 0)
            {
                foreach (var package in drop.MiscProductList)
                {
                    query.AppendLine(COPY_PRODUCT);
                    query.Push();

                    query.AppendLine(WITH_REFERENCE_X, package.Reference);
                    query.AppendLine(WITH_QUANTITY_X, package.Quantity);

                    query.Pop();
                }
            }

            query.Pop();
            query.Pop();

            return query;
        }

        /// <summary>
        /// Uses the same rule sequence as the local area, repeated for every drop, with one RIO
        /// drop adaptor in place of the CPU.
        /// </summary>
        private QueryBuilder GenerateTopology(ControlUnitDataModel controlUnit, IRemoteArea area)
        {
            QueryBuilder query = new QueryBuilder('\t') { Level = 1 };

            query.AppendLine(USING_REMOTE_AREA_X, area.Id);
            query.Push();

            foreach (var drop in area.DropList)
            {
                query.AppendLine(USING_DROP_X, drop.Id);
                query.Push();

                foreach (var rack in drop.RackList)
                {
                    query.AppendLine(USING_RACK_X, rack.Id);
                    query.Push();

                    query.AppendLine(COPY_ALL_MODULES);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "POWER_SUPPLY_MODULE");
                    query.Pop();

                    query.AppendLine(COPY_X_MODULES, 1);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "RIO_DROP_ADAPTOR_MODULE");
                    query.Pop();

                    query.AppendLine(COPY_ALL_MODULES);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "ETHERNET_FIBER_COMMUNICATION_MODULE");
                    query.AppendLine(WITH_TYPE_X, "ETHERNET_COMMUNICATION_SWITCH_MODULE");
                    query.AppendLine(WITH_TYPE_X, "CANOPEN_COMMUNICATION_MODULE");
                    query.AppendLine(WITH_TYPE_X, "ETHERNET_COMMUNICATION_MODULE");
                    query.AppendLine(WITH_TYPE_X, "WIFI_ETHERNET_COMMUNICATION_MODULE");
                    query.AppendLine(WITH_TYPE_X, "MODBUS_GATEWAY_COMMUNICATION_MODULE");
                    query.AppendLine(WITH_TYPE_X, "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE");
                    query.AppendLine(WITH_TYPE_X, "HART_ANALOGIC_MODULE");
                    query.AppendLine(WITH_TYPE_X, "SSI_ENCODER_MODULE");
                    query.AppendLine(WITH_TYPE_X, "COUNTING_MODULE");
                    query.AppendLine(WITH_TYPE_X, "ASI_COMMUNICATION_MODULE");
                    query.AppendLine(WITH_TYPE_X, "MOTION_MODULE");
                    query.Pop();

                    query.AppendLine(COPY_ALL_MODULES);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "DIGITAL_MODULE");
                    query.AppendLine(WITH_TYPE_X, "ANALOGIC_MODULE");
                    query.Pop();

                    if (rack != drop.RackList.Last())
                    {
                        query.AppendLine(COPY_X_MODULES, 1);
                        query.Push();
                        query.AppendLine(WITH_TYPE_X, "RACK_EXTENDER_MODULE");
                        query.Pop();
                    }

                    query.Pop();
                }

                if (drop.MiscProductList.Count != 0)
                {
                    foreach (var package in drop.MiscProductList)
                    {
                        query.AppendLine(COPY_PRODUCT);
                        query.Push();

                        query.AppendLine(WITH_REFERENCE_X, package.Reference);
                        query.AppendLine(WITH_QUANTITY_X, package.Quantity);

                        query.Pop();
                    }
                }

                query.Pop();
            }

            query.Pop();

            return query;
        }

        /// <summary>
        /// Writes rules for every island and segment in this order: one BOS kit, and the network
        /// interface module only in segment 1. Then come one PDM supply, all PDM and auxiliary
        /// supplies, all expert modules and all digital and analog I/O. The CANopen extension kit
        /// is added only in the last segment by Id, and one EOS kit closes each segment. For
        /// example, segments 1, 2 and 3 put the interface rule in segment 1 and the CANopen kit in
        /// segment 3, while a single segment gets both.
        /// </summary>
        private QueryBuilder GenerateTopology(ControlUnitDataModel controlUnit, IDistributedArea area)
        {
            QueryBuilder query = new QueryBuilder('\t') {Level = 1};

            query.AppendLine(USING_DISTRIBUTED_AREA_X, area.Id);
            query.Push();

            foreach(var island in area.IslandList)
            {
                query.AppendLine(USING_ISLAND_X, island.Id);
                query.Push();

                foreach (var segment in island.SegmentList)
                {
                    query.AppendLine(USING_SEGMENT_X, segment.Id);
                    query.Push();

                    query.AppendLine(COPY_X_MODULES, 1);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "KIT_EXTENSION_BOS");
                    query.Pop();

                    // DEFAULT_ISLAND_ID + 1 is 1, the number of the first segment.
                    if (segment.Id == DEFAULT_ISLAND_ID+1)
                    {
                        query.AppendLine(COPY_ALL_MODULES);
                        query.Push();
                        query.AppendLine(WITH_TYPE_X, "NIM_INTERFACE_RESEAU");
                        query.Pop();
                    }

                    // One PDM supply is copied on its own before the rule that copies all PDM and
                    // auxiliary supplies.
                    query.AppendLine(COPY_X_MODULES, 1);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "POWER_SUPPLY_PDM");
                    query.Pop();

                    query.AppendLine(COPY_ALL_MODULES);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "POWER_SUPPLY_PDM");
                    query.AppendLine(WITH_TYPE_X, "KIT_AUX_POWER_SUPPLY");
                    query.Pop();

                    query.AppendLine(COPY_ALL_MODULES);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "HART_EXPERT_MODULE");
                    query.AppendLine(WITH_TYPE_X, "EXPERT_MODULE");
                    query.Pop();

                    query.AppendLine(COPY_ALL_MODULES);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "DIGITAL_INPUT");
                    query.AppendLine(WITH_TYPE_X, "DIGITAL_OUTPUT");
                    query.AppendLine(WITH_TYPE_X, "ANALOG_INPUT");
                    query.AppendLine(WITH_TYPE_X, "ANALOG_OUTPUT");
                    query.Pop();

                    // The segment is compared by Id with the last segment of the island.
                    if (segment.Id == island.SegmentList.Last().Id)
                    {
                        query.AppendLine(COPY_X_MODULES, 1);
                        query.Push();
                        query.AppendLine(WITH_TYPE_X, "KIT_EXTENSION_CANOPEN");
                        query.Pop();
                    }

                    query.AppendLine(COPY_X_MODULES, 1);
                    query.Push();
                    query.AppendLine(WITH_TYPE_X, "KIT_EXTENSION_EOS");
                    query.Pop();

                    query.Pop();
                }

                query.Pop();
            }

            query.Pop();

            return query;
        }

        /// <summary>
        /// Appends each area's Using block in PartialAreaListDataModel order, chosen by runtime
        /// type as in the header, so headers and bodies list the areas in the same order.
        /// </summary>
        private QueryBuilder GenerateTopology(ControlUnitDataModel controlUnit)
        {
            QueryBuilder query = new QueryBuilder('\t');

            foreach (var area in controlUnit.PartialAreaListDataModel)
            {
                if (area is ILocalArea)
                {
                    query.Append(GenerateTopology(controlUnit, area as ILocalArea).ToString());
                }
                else if (area is IRemoteArea)
                {
                    query.Append(GenerateTopology(controlUnit, area as IRemoteArea).ToString());
                }
                else if (area is IDistributedArea)
                {
                    query.Append(GenerateTopology(controlUnit, area as IDistributedArea).ToString());
                }
            }

            return query;
        }

        /// <summary>
        /// Public entry point for topology scripts. It returns the header builder with the Using
        /// blocks appended after all the Create blocks.
        /// </summary>
        public QueryBuilder ConvertModelToTopologyGenerationScript(ControlUnitDataModel controlUnit)
        {
            QueryBuilder query = GenerateTopologyHeader(controlUnit);
            query.Append(GenerateTopology(controlUnit).ToString());
            return query;
        }
        #endregion
    }
}
