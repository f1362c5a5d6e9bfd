/*
 * Handles island-scope rule statements bound through the [Matches] patterns below: choosing or
 * creating segments, recording area settings and generating segments. Most setters write into the
 * shared Context dictionary under CONTEXT_ keys for other rules to read later, while WithAreaName
 * writes to the island itself. The segment methods hand a segment to proceed, which runs the
 * nested rules for that segment. Using, Create and GenerateSegment swallow any exception and
 * return true, so a failure inside them does not fail the rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    public class IslandController : GenerationControllerBase<IIsland>
    {
        #region Regex : Use, Create and Generate
        /// <summary>
        /// The captured number is a 1-based position in the segment list, not a segment Id: Using
        /// subtracts one before indexing.
        /// </summary>
        public const string USING_SEGMENT_X = "Using Segment (\\d+)";
        public const string CREATE_SEGMENT_X = "Create Segment (\\d+)";
        #endregion

        #region Regex : Area rules
        public const string WITH_DIGITAL_CHANNEL_RESERVE = "With DigitalChannelReserve (\\d+)";
        public const string WITH_ANALOGIC_CHANNEL_RESERVE = "With AnalogicChannelReserve (\\d+)";
        public const string USING_AUTOMATIC_SELECTION = "With IsAutomaticSelectionEnabled 'True'";
        /// <summary>
        /// Because the class is followed by *, empty quotes also match, so an empty name can be
        /// set.
        /// </summary>
        public const string WITH_AREA_NAME = "With Name '([\\/\\w\\s-_;,.#]*)'";
        public const string WITH_AREA_COMMENT = "With AreaComment '([\\/\\w\\s-_;,.#]*)'";
        public const string WITH_POWER_SUPPLY_KIND = "With PowerSupplyKind '([\\/\\w\\s-_;,.#]*)'";
        public const string WITH_NETWORK_INTERFACE_TYPE = "With NetworkInterfaceType '([a-zA-Z0-9]+)'";
        public const string WITH_IO_MODULE_KIND = "With IOModuleKind '([a-zA-Z0-9]+)'";
        #endregion

        /// <summary>
        /// Allow to set the current segment
        /// </summary>
        /// <param name="Id">Segment id</param>
        [Matches(USING_SEGMENT_X)]
        public bool Using(int Id, Func<ISegment, bool> proceed)
        {
            try
            {
                // Segment 1 maps to index 0. A number of 0 or one beyond the list throws, and the
                // catch turns that into true without running the nested rules.
                var currentSegment = Scope.SegmentList.ElementAt(Id - 1);
                Context[CONTEXT_CURRENT_SEGMENT] = currentSegment;
                return proceed(currentSegment);
            }
            catch
            {
                return true;
            }
        }

        [Matches(CREATE_SEGMENT_X)]
        public bool Create(int id, Func<ISegment, bool> proceed)
        {
            try
            {
                // The new segment takes the captured number as its Id and is appended at the end
                // of the list. Its later 'Using Segment' position therefore depends on how many
                // segments came before, not on this Id: with two segments already present, 'Create
                // Segment 5' is reached as 'Using Segment 3'.
                var currentSegment = new SegmentDataModel {Id = id};
                Scope.SegmentList.Add(currentSegment);
                return proceed(currentSegment);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Set the area name
        /// </summary>
        /// <param name="name">Area name</param>
        [Matches(WITH_AREA_NAME)]
        public bool WithAreaName(string name)
        {
            // Written on the island itself rather than into the context, unlike the other setters
            // in this class.
            Scope.AreaName = name;
            return true;
        }

        [Matches(WITH_AREA_COMMENT)]
        public bool WithAreaComment(string comment)
        {
            Context[CONTEXT_AREA_COMMENT] = comment;
            return true;
        }

        /// <summary>
        /// Set the WithDigitalChannelReserve
        /// </summary>
        [Matches(WITH_DIGITAL_CHANNEL_RESERVE)]
        public bool WithDigitalChannelReserve(int number)
        {
            Context[CONTEXT_DIGITAL_CHANNEL_RESERVE] = number;
            return true;
        }

        /// <summary>
        /// Set the WithAnalogicChannelReserve
        /// </summary>
        [Matches(WITH_ANALOGIC_CHANNEL_RESERVE)]
        public bool WithAnalogicChannelReserve(int number)
        {
            Context[CONTEXT_ANALOGIC_CHANNEL_RESERVE] = number;
            return true;
        }

        /// <summary>
        /// Set the current power supply kind
        /// </summary>
        /// <param name="kind">kind</param>
        [Matches(WITH_POWER_SUPPLY_KIND)]
        public bool WithPowerSupplyKind(string kind)
        {
            Context[CONTEXT_POWER_SUPPLY_KIND] = kind;
            return true;
        }

        /// <summary>
        /// Set the current IO module kind
        /// </summary>
        /// <param name="kind">kind</param>
        [Matches(WITH_IO_MODULE_KIND)]
        public bool WithIoModuleKind(string kind)
        {
            Context[CONTEXT_CURRENT_MODULE_KIND] = kind;
            return true;
        }

        /// <summary>
        /// Add a network interface module to the pool of the current area
        /// </summary>
        [Matches(WITH_NETWORK_INTERFACE_TYPE)]
        public bool WithNetworkInterfaceConfiguration(string reference)
		{
	        try
	        {
		        // If area is null, area.Id throws, and the catch below leaves every pool
		        // unchanged; a null group or category fails the same way when its Name is read.
		        var area = Context.Get<IDistributedAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
				var group = Context.Get<ICategoryGroupConfiguration>(CONTEXT_CURRENT_CATEGORY_GROUP);
				var category = Context.Get<ICategoryConfiguration>(CONTEXT_CURRENT_CATEGORY);
				// Selects the module pool of the area's first segment (island 0, segment 1, the
				// pools the distributed headers create) before it is read on the next line.
				InModulePool(area.Id, 0, 1, null);

			    var pool = Context.Get<ModulePoolDataModel>(CONTEXT_CURRENT_MODULE_POOL);

				// When no pool was selected, the null-conditional skips the add. The package takes
				// its group and category names from the context and a fixed quantity of 1.
				pool?.ModulePackageList.Add(new ModulePackageDataModel
		        {
			        CategoryGroup = @group.Name,
			        Category = category.Name,
			        Reference = reference,
			        Quantity = 1
		        });
	        }
	        catch
	        {
				//Nothing to do, module will not be added to pool
	        }

	        return true;
        }
        #region Generation

        [Matches(@"Generate Segment (\d+)")]
        public bool GenerateSegment(int id, Func<ISegment, bool> proceed)
        {
            try
            {
                var island = Context.Get<IIsland>(CONTEXT_CURRENT_ISLAND);
                // Indexing is 1-based as in Using, but the segment comes from the island stored in
                // the context rather than from Scope.
                var currentSegment = island.SegmentList[id - 1];
                var accessoryPackageList = new List<IAccessoryPackage>();
                Context[CONTEXT_CURRENT_SEGMENT] = currentSegment;
                // A fresh list that the nested rules fill with accessories; it is copied onto the
                // segment after proceed returns.
                Context[CONTEXT_ACCESSORY_LIST] = accessoryPackageList;
				var area = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
				var category = Context.Get<ICategoryConfiguration>(CONTEXT_CURRENT_CATEGORY);
				var group = Context.Get<ICategoryGroupConfiguration>(CONTEXT_CURRENT_CATEGORY_GROUP);

				var channelCountByArea = Context.Get<CountByReferenceBySegmentByCategoryByGroupByArea>(CONTEXT_OUTPUT_CHANNEL_COUNTS);
		        // Installs an empty count table for this area, group, category and segment before
		        // the nested rules run, replacing counts left from an earlier generation of the
		        // same segment.
		        channelCountByArea[area.Id][group.Name][category.Name][currentSegment.Id] = new CountByReference();

                // The result of proceed is ignored; the method returns true either way.
                proceed(currentSegment);
                foreach (var accessoryPackage in accessoryPackageList)
                {
                    currentSegment.AccessoryPackageListDataModel.Add(accessoryPackage);
                }
                // Cleared after the copy. The same list object stays in the context under
                // CONTEXT_ACCESSORY_LIST, so later readers see it empty.
                accessoryPackageList.Clear();
            }
            catch
            {
            }
            return true;
        }

        #endregion
    }
}
