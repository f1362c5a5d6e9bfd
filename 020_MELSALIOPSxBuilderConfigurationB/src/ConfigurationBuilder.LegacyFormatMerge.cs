/*
 * Converts a control unit's area tree into legacy bus, drop, rack, module and island records,
 * copies island statistics between control units, and writes dispatched channel counts back into
 * automatic categories. A merge first clears the bus cache and the drop counter. Then, for each
 * area, GetBus returns the single bus for that area kind, the bus is added to the legacy
 * configuration once, and it is filled with drops or islands. Drop numbers come from the counter
 * that the merge reset, so they run on across every bus of one merge. The two injection methods
 * find categories either by a concatenated string key or by a nested area, group, category and
 * segment dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;
using System.Xml.Schema;

using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.Interface.Event;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
	/// <summary>
	/// Responsible for creating and modifying a configuration file
	/// </summary>
	public partial class ConfigurationBuilder : IConfigurationBuilder, IEventPublisher
	{
		#region IConfigurationBuilder Members

		/// <summary>
		/// Pairs islands by position, not identity: the island at island index i of area index a in
		/// fromControlUnit gives its Statistics to the island at the same two indices in
		/// toControlUnit.
		/// </summary>
		private void UpdateIslandStatisticsInformation(IControlUnitTopology fromControlUnit, IControlUnitTopology toControlUnit)
		{
			foreach (IDistributedArea area in fromControlUnit.PartialAreaListDataModel.OfType<IDistributedArea>())
			{
				foreach (IIsland island in area.IslandList)
				{
					try
					{
						int areaIndex = fromControlUnit.PartialAreaListDataModel.IndexOf(area);
						int islandIndex = area.IslandList.IndexOf(island);
						// The "as" cast gives null when the destination area at that index is not
						// distributed, and that island is then skipped.
						IDistributedArea distributedAreaDestination = toControlUnit.PartialAreaListDataModel[areaIndex] as IDistributedArea;
						if (distributedAreaDestination != null)
						{
							distributedAreaDestination.IslandList[islandIndex].Statistics = island.Statistics;
						}
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Called at the start of each merge so drop numbering there starts again at "0".
		/// </summary>
		private void ResetDropCount()
		{
			currentDropCount = 0;
		}

		/// <summary>
		/// Uses the counter's value, then increments it. Three calls after a reset give "0", "1"
		/// and "2", even when the drops sit on different buses.
		/// </summary>
		private IConfDrop GetDrop(string dropName)
		{
			return new Conf_Drop { AreaName = dropName, Num = (currentDropCount++).ToString() };
		}

		/// <summary>
		/// Without this, GetBus would keep returning bus objects that already hold drops from an
		/// earlier merge.
		/// </summary>
		private void ResetBusList()
		{
			ConfBusList.Clear();
		}

		/// <summary>
		/// Buses are cached by Name in ConfBusList, so every area of the same kind gets the same
		/// bus instance. A new bus is created only the first time its name is asked for.
		/// </summary>
		private IConfBus GetBus(string busName)
		{
			IConfBus item = ConfBusList.FirstOrDefault(b => ((IConfBusMxx)b).Name == busName);
			if (item != null)
			{
				return item;
			}
			
			string number;
			switch (busName)
			{
				// Both local bus names and any unrecognised name get "0"; the remote bus gets "2"
				// and the distributed bus "3".
				case "XBusMicro Basic": case "XBusM580": number = "0"; break;
				case "BusRIODIO": number = "2"; break;
				case DISTRIBUTED_BUS_NAME: number = "3"; break;
				default: number = "0"; break;
			}
			item = new Conf_Bus { Name = busName, Num = number };
			ConfBusList.Add(item);

			return item;
		}

		/// <summary>
		/// For each drop, appends a numbered drop to the bus and fills it with one rack per rack
		/// package, that rack's accessories, power supplies and slot modules, and then the drop's
		/// miscellaneous products.
		/// </summary>
		private void PopulateBusFromDropArea(IDropArea area, IConfBus bus)
		{
			foreach (IDrop drop in area.DropList)
			{
				IConfDrop newDrop = GetDrop(drop.AreaName);
				((IConfBusMxx)bus).Drop.Add(newDrop);
				
				foreach (IRackPackage rackPackage in drop.RackList)
				{
					// Num is the rack's index in the drop's RackList, so racks in each drop are
					// numbered from "0".
					Conf_Rack rack = new Conf_Rack {
						Num = drop.RackList.IndexOf(rackPackage).ToString(),
						Description = rackPackage.Rack.ShortDescription,
						Ref = rackPackage.Rack.Reference
					};

                    // Accessories is left unset when the rack package has none, rather than set to
                    // an empty list.
                    if (rackPackage.AccessoryPackageListDataModel != null && rackPackage.AccessoryPackageListDataModel.Count > 0) 
                    {
						rack.Accessories = new List<IConfAccessory>();
						foreach (IAccessoryPackage accessoryPackage in rackPackage.AccessoryPackageListDataModel)
						{
							rack.Accessories.Add(new Conf_Accessory
							{
								Ref = accessoryPackage.Accessory.Reference,
								Quantity = accessoryPackage.Quantity,
								Description = accessoryPackage.Accessory.ShortDescription,
								Type = "Accessory"
							});
						}
					}

					// Once any rack matches its ruggedized reference, the whole drop is flagged
					// UseRuggedizedHardware, and later racks do not clear the flag.
					if (rackPackage.Reference == rackPackage.Rack.RuggedizedReference)
					{
						rack.RuggedizedReference = rackPackage.Reference;
						newDrop.UseRuggedizedHardware = true;
					}

					newDrop.Rack.Add(rack);

					IModulePackage psuPackage = rackPackage.ModulePackageList.FirstOrDefault(mp => mp.Module.Type == "POWER_SUPPLY_MODULE");
					int psuCount = rackPackage.ModulePackageList.Count(mp => mp.Module.Type == "POWER_SUPPLY_MODULE");
					// All power supplies are written with the first one's reference. With a count
					// of 2, the first gets Pos "-3" and psuNum moves to -1, so the second gets
					// "-1". With 1, it gets "-1". With 3, the positions are "-3", "-1", "-1".
					int psuNum = psuCount == 2 ? -3 : -1;
					if (psuPackage != null && psuPackage.Module != null)
					{
						for (int c = 0; c < psuCount; c++)
						{
							Conf_Module module = new Conf_Module
							{
								Ref = psuPackage.Module.Reference,
								Description = psuPackage.Module.ShortDescription,
								Pos = psuNum.ToString()
							};
							if (psuPackage.Module.RuggedizedReference == psuPackage.Reference)
							{
								module.RuggedizedReference = psuPackage.Module.RuggedizedReference;
							}

							rack.Module.Add(module);

							if (psuNum == -3)
							{
								psuNum += 2;
							}
						}
					}

					psuNum = 0;
					// Only occupied slots produce a module, placed at the slot's Position; empty
					// slots leave gaps in the numbering.
					foreach (ISlot slot in rackPackage.SlotList)
					{
						if (slot.AssociatedModule != null)
						{
							Conf_Module module = new Conf_Module
							{
								CategoryGroup = slot.AssociatedModule.CategoryGroup,
								Category = slot.AssociatedModule.Category,
								Ref = slot.AssociatedModule.Reference.Split(new[] { '.' }).FirstOrDefault(),
								Description = slot.AssociatedModule.Module.ShortDescription,
								Pos = slot.Position.ToString()
							};
							module.Ref = slot.AssociatedModule.Module.Reference;
							if (slot.AssociatedModule.Reference == slot.AssociatedModule.Module.RuggedizedReference)
							{
								module.RuggedizedReference = slot.AssociatedModule.Reference;
							}

							// Slot-module accessories carry CanBeErased = false, unlike rack and
							// island accessories.
							if (slot.AssociatedModule.AssociatedAccessoryList != null && slot.AssociatedModule.AssociatedAccessoryList.Count > 0)
							{
								module.Accessories = new List<IConfAccessory>();
								foreach (IAccessoryPackage associatedAccessory in slot.AssociatedModule.AssociatedAccessoryList)
								{
									module.Accessories.Add(new Conf_Accessory
									{
										Ref = associatedAccessory.Accessory.Reference,
										Quantity = associatedAccessory.Quantity,
										Description = associatedAccessory.Accessory.ShortDescription,
										Type = "Accessory",
										CanBeErased = false
									});
								}
							}

							rack.Module.Add(module);

							psuNum += slot.AssociatedModule.Module.SlotNumber;
						}
					}
				}

				// Each product is expanded into one entry per unit of Quantity. For example,
				// Quantity 3 gives three identical entries, while a null package or a Quantity of
				// 0 adds nothing.
				foreach (IProductPackage productPackage in drop.MiscProductList)
				{
					if (productPackage != null)
					{
						for (int index = 0; index < productPackage.Quantity; index++)
						{
							newDrop.ProductList.Add(new Conf_Item_With_Accessory
							{
								Ref = productPackage.Reference,
								Description = productPackage.Object.ShortDescription
							});
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends onto legacyConfiguration and returns the same object. With doNotMergeLocalRemote
		/// set, local and remote areas are skipped and only distributed areas are converted.
		/// </summary>
		public ILegacyConfiguration MergeOldConfigurationWithNewControlUnitFormat(ConfigurationV3 legacyConfiguration, MELSALIO.PSxBuilder.ProductCatalog.Plant.ControlUnitDataModel controlUnit, bool doNotMergeLocalRemote = false)
		{
			// Both resets must come before the area loop, or the buses and drop numbers left by a
			// previous call would carry into this one.
			ResetBusList();
			ResetDropCount();

			foreach (IArea area in controlUnit.PartialAreaListDataModel)
			{
				if (area is ILocalArea localArea && !doNotMergeLocalRemote)
				{
					// An M340-family CPU selects the "XBusMicro Basic" bus; any other family
					// selects "XBusM580".
					bool isMicroCpu = localArea.Cpu.Family == "M340";
					IConfBus newBus = GetBus(isMicroCpu ? "XBusMicro Basic" : "XBusM580");
					// Compares by reference. Since GetBus returns the cached instance for the same
					// name, a bus is added only once even when several areas share it.
					if (legacyConfiguration.Bus.All(b => b != newBus))
					{
						legacyConfiguration.Bus.Add(newBus);
					}

					this.PopulateBusFromDropArea(localArea, newBus);
				}

				if (area is IRemoteArea remoteArea && !doNotMergeLocalRemote)
				{
					IConfBus newBus = GetBus("BusRIODIO");
					if (legacyConfiguration.Bus.All(b => b != newBus))
					{
						legacyConfiguration.Bus.Add(newBus);
					}

					this.PopulateBusFromDropArea(remoteArea, newBus);
				}

				if (area is IDistributedArea distributedArea)
				{
					IConfBus newBus = GetBus(DISTRIBUTED_BUS_NAME);
					if (legacyConfiguration.Bus.All(b => b != newBus))
					{
						legacyConfiguration.Bus.Add(newBus);
					}

					// Each island is keyed by its distributed area's Id and takes its module count
					// and length from the island's Statistics.
					foreach (IIsland island in distributedArea.IslandList)
					{
						Conf_Island newIsland = new Conf_Island
						{
							AreaName = island.AreaName,
							IslandKey = distributedArea.Id,
							NbModulesConfigured = island.Statistics.NbModulesConfigured,
							Length = island.Statistics.Length
						};
						((IConfBusSTB)newBus).Island.Add(newIsland);

						foreach (ISegment segment in island.SegmentList)
						{
							Conf_Segment newSegment = new Conf_Segment { Index = segment.Id };
							newIsland.Segment.Add(newSegment);
							
							// Module positions restart at 0 in every segment. For example, three
							// modules give Pos "0", "1" and "2".
							int rackPos = 0;
							foreach (IModulePackage modulePackage in segment.ModulePackageList)
							{
								Conf_STB_Module newModule = new Conf_STB_Module
								{
									Ref = modulePackage.Module.Reference.Split(new[] { '.' }).FirstOrDefault(),
									Description = modulePackage.Module.ShortDescription,
									Pos = rackPos.ToString(),
								};

								if (modulePackage.AssociatedAccessoryList != null && modulePackage.AssociatedAccessoryList.Count > 0)
								{
									newModule.Accessories = new List<IConfAccessory>();
									foreach (IAccessoryPackage accessoryPackage in modulePackage.AssociatedAccessoryList)
									{
										newModule.Accessories.Add(new Conf_Accessory
										{
											Ref = accessoryPackage.Accessory.Reference,
											Quantity = accessoryPackage.Quantity,
											Description = accessoryPackage.Accessory.ShortDescription,
											Type = "Accessory"					
										});
									}
								}

								newSegment.Module.Add(newModule);
								rackPos++;
							}
						}
					}
				}
			}
			
			return legacyConfiguration;
		}

        /// <summary>
        /// Only list categories whose generation profile is "Automatic" are touched. A category
        /// with a null profile field is skipped. Each package's Quantity is replaced and change
        /// listeners are notified.
        /// </summary>
        private void InjectMXXDispatchedChannelCountBackIntoConfiguration(
            IReadOnlyDictionary<string, int> channelCounts,
            IControlUnitConfiguration configuration)
        {
            foreach (var area in configuration.Areas)
            {
                foreach (ICategoryGroupConfiguration group in area.CategoryGroups)
                {
                    foreach (ICategoryConfiguration category in group.Categories)
                    {
                        if (category is IAutomaticChannelPackageListCategoryModel)
                        {
                            IAutomaticChannelPackageListCategoryModel model =
                                (IAutomaticChannelPackageListCategoryModel)category;

                            if (model.AutomaticGenerationProfileField == null ||
                                model.AutomaticGenerationProfileField.Value != "Automatic")
                            {
                                continue;
                            }

                            foreach (var package in model.ProductCountList.Value)
                            {
                                int count = 0;
                                // The key is area name, group name, category name and reference
                                // joined with no separator, for example "A" + "G" + "C" + "R"
                                // gives "AGCR". A missing key leaves count at 0, so that package's
                                // quantity becomes 0.
                                channelCounts.TryGetValue(area.AreaName +
                                                          group.Name +
                                                          category.Name +
                                                          package.Value.Reference, out count);
                                package.Value.Quantity = count;
                                package.NotifyValueChanged();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the counts rather than the configuration. First throws if no distributed area has
        /// the key as its Id. Single throws unless exactly one category in the group has the key as
        /// its name.
        /// </summary>
        private void InjectSTBDispatchedChannelCountBackIntoConfiguration(
            CountByReferenceBySegmentByCategoryByGroupByArea channelCounts,
            IControlUnitConfiguration configuration)
        {
            foreach (var areaPair in channelCounts)
            {
                IAreaConfiguration areaConfiguration = configuration
                                                           .Areas.OfType<IDistributedAreaConfiguration>()
                                                           .First(candidate => candidate.Id == areaPair.Key);

                foreach (var groupPair in areaPair.Value)
                {
                    ICategoryGroupConfiguration categoryGroupConfiguration = areaConfiguration
                                                                       .GetCategoryGroup(groupPair.Key);

                    foreach (var categoryPair in groupPair.Value)
                    {
                        ICategoryConfiguration categoryConfiguration = categoryGroupConfiguration
                                                                       .Categories
                                                                       .Single(cat => cat.Name == categoryPair.Key);

                        if (categoryConfiguration is IAutomaticChannelPackageSegmentListCategoryModel)
                        {
                            IAutomaticChannelPackageSegmentListCategoryModel model =
                                (IAutomaticChannelPackageSegmentListCategoryModel)categoryConfiguration;

                            // A category whose profile is not "Automatic" keeps its quantities
                            // untouched, including the zeroing step below.
                            if (model.AutomaticGenerationProfileField.Value != "Automatic")
                            {
                                continue;
                            }

                            ISegmentListField<IAutomaticSegmentField> segmentListField =
                                ((IAutomaticChannelPackageSegmentListCategoryModel)categoryConfiguration).SegmentListField;

                            // All quantities in an automatic category go to zero first, so a
                            // reference no longer in channelCounts ends up at 0 and does not keep
                            // its old value.
                            foreach (var segment in segmentListField.Value)
                            {
                                foreach (var field in segment.Value)
                                {
                                    field.Value.Quantity = 0;
                                    field.NotifyValueChanged();
                                }
                            }

                            {
                                foreach (var segmentPair in categoryPair.Value)
                                {
                                    // Segment keys are 1-based, so key 1 maps to the first
                                    // segment. ElementAt throws when the key exceeds the segment
                                    // count.
                                    int segmentIndex = segmentPair.Key - 1;

                                    IAutomaticSegmentField segment =
                                        segmentListField.Value.ElementAt(segmentIndex);

                                    foreach (var referencePair in segmentPair.Value)
                                    {
                                        // Single requires exactly one package in the segment with
                                        // that reference; zero or several matches throw.
                                        IPackageField<IChannelPackage> packageField =
                                            segment.Value.Single(candidate => candidate.Value.Reference ==
                                                                              referencePair.Key);

                                        packageField.Value.Quantity = referencePair.Value;
                                        packageField.NotifyValueChanged();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for any island; the argument is not read.
        /// </summary>
        private float GetIslandLength(Conf_Island island)
		{
			return 0;
		}

		#endregion
}
}
