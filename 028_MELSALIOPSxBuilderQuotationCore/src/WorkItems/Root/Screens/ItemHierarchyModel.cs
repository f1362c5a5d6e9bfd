// The quotation's item hierarchy built from the plant, on the current plant, configuration and catalog types; the
// converter (013 V2) holds the same model on its own older types.
using System;
using System.Data;
using System.Linq;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;

namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Turns a plant into a tree of Item nodes for the quotation. Under the root sit a control
    /// network group, a software group and one group per control unit, which holds its areas and a
    /// Device bus group. Items with the same reference under one parent are merged by adding up
    /// their quantities.
    /// </summary>
    public class ItemHierarchyModel
    {
		private Item _rootItem;
		/// <summary>
		/// Created once and handed to every Item this model makes, so each node reports its status
		/// changes to OnItemStatusChange.
		/// </summary>
		private NotifyItemStatusChangeDelegate _notifyDelegate;

		#region Quantity items for the coverageSummary

		public readonly string ControlNetworkLocation = Constants.CONTROL_NETWORK_LOCATION;

		public readonly string SoftwareItemName = Constants.SOFTWARE_ITEM_NAME;

		public readonly string GatewayItemName = Constants.GATEWAY_ITEM_NAME;

		public readonly string NetworkItemName = Constants.NETWORK_ITEM_NAME;

		public readonly string DeviceBusTypeName = Constants.DEVICE_BUS_TYPE_NAME;

		#endregion Quantity items for the coverageSummary

		/// <summary>
		/// Starts true and is set true again for each build, so notifications raised while the tree
		/// fills are ignored. It turns false only once BuildHierarchy finishes.
		/// </summary>
		private bool _inhibitChanges = true;

        public ItemHierarchyModel()
        {
			_notifyDelegate = OnItemStatusChange;
			_rootItem = new Item(_notifyDelegate);
        }

		/// <summary>
		/// The item gets this model's delegate but is attached to no parent. A null argument leaves
		/// that property as the Item constructor set it.
		/// </summary>
		public IItem NewItem (string reference = null, string location = null, string description = null)
		{
			Item newElement = new Item(_notifyDelegate);
			if (reference != null) 
				newElement.Reference = reference;
			if (location != null) 
				newElement.Location = location;
			if (description != null) 
				newElement.Description = description;
			return newElement;
		}

		public Item RootItem
		{
			get
			{
				return _rootItem;
			}
		}

		private void OnItemStatusChange(IItem item)
		{
			if (_inhibitChanges)
				return;
		}

		public void PropagateChanges()
		{
			// Sends the root's ChangedElements as a ModelUpdated notification from the quotation
			// module. BuildHierarchy calls ClearChanges on the root at its end.
			ItemListChangedEventArgs args = new ItemListChangedEventArgs(_rootItem.ChangedElements);
			ApplicationContext.EventManager.Raise(new Event { 
				Type = EventType.Notification, 
				Family = "ModelUpdated", 
				EventArgs = args, 
				ModuleName = Constants.Quotation_MODULE_NAME});
		}

		/// <summary>
		/// Always adds a fresh group, unlike AddArea, which reuses a matching child. Two control
		/// units with the same name therefore give two groups.
		/// </summary>
		private IItem AddItemGroup(string location)
		{
			Item itemGroup = new Item(_notifyDelegate);
			itemGroup.Location = location;
			_rootItem.AddItem(itemGroup);
			return itemGroup;
		}

		/// <summary>
		/// Add the accessories of an item to the model.
		/// </summary>
		public void AddAccessories<TGenericProduct>(IItem parentItem, TGenericProduct product)
			where TGenericProduct : IItemWithConfAccessory
		{
			// A null list adds nothing. Accessories merge by reference beside the product, not
			// under it: two products each carrying accessory X with quantity 2 leave one X item
			// with quantity 4.
			if (product.Accessories != null)
			{
				foreach (IConfAccessory purchasedAccessory in product.Accessories)
				{
					// Every accessory must be a Conf_Accessory; any other IConfAccessory type
					// makes this cast throw InvalidCastException.
					IItem accessoryElement = parentItem.Items.FirstOrDefault(candidate => candidate.Reference == ((Conf_Accessory)purchasedAccessory).Ref);
					if (accessoryElement == null)
					{
						accessoryElement = new Item(_notifyDelegate);
						accessoryElement.Quantity = ((Conf_Accessory)purchasedAccessory).Quantity;
						accessoryElement.Reference = ((Conf_Accessory)purchasedAccessory).Ref;
						parentItem.AddItem(accessoryElement);
					}
					else
						accessoryElement.Quantity += ((Conf_Accessory)purchasedAccessory).Quantity;
				}
			}
		}

		/// <summary>
		/// Each call counts one unit, so three products with the same reference in one drop give
		/// quantity 3.
		/// </summary>
		public void AddProduct<TGenericProduct>(IItem parentItem, TGenericProduct product)
			where TGenericProduct : IItemWithConfAccessory
		{
			IItem productElement = parentItem.Items.FirstOrDefault(candidate => candidate.Reference == product.Ref);
			if (productElement == null)
			{
				productElement = new Item(_notifyDelegate);
				productElement.Quantity = 1;
				productElement.Reference = product.Ref;
				parentItem.AddItem(productElement);
			}
			else
			{
				productElement.Quantity += 1;
			}

			AddAccessories(parentItem, product);
		}

		private IItem AddModule(IItem parent, IConfModule module, bool useRuggedizedReference)
		{
			string reference;
			// The ruggedized reference is used only when the drop asks for ruggedized hardware and
			// the module has a non-empty one. Merging is by the chosen reference, so standard and
			// ruggedized variants count separately.
			if (useRuggedizedReference && !string.IsNullOrEmpty(module.RuggedizedReference))
				reference = module.RuggedizedReference;
			else
				reference = module.Ref;

			IItem moduleElement = parent.Items.FirstOrDefault(it => it.Reference == reference);
			if (moduleElement != null)
			{
				moduleElement.Quantity += 1;
			}
			else
			{
				moduleElement = new Item(_notifyDelegate);
				moduleElement.Reference = reference;
				parent.AddItem(moduleElement);
			}
			AddAccessories(parent, module);
			return moduleElement;
		}

		private IItem AddModule(IItem parent, IConfSTBModule module)
		{
			IItem moduleElement = parent.Items.FirstOrDefault(it => it.Reference == module.Ref);
			if (moduleElement != null)
			{
				moduleElement.Quantity += 1;
			}
			else
			{
				moduleElement = new Item(_notifyDelegate);
				moduleElement.Reference = module.Ref;
				parent.AddItem(moduleElement);
			}
			AddAccessories(parent, module);
			return moduleElement;
		}

		/// <summary>
		/// Racks follow the same ruggedized rule as modules. Nothing is returned because their
		/// modules go beside them in the area.
		/// </summary>
		private void AddBackPlane(IItem parent, Conf_Rack rack, bool useRuggedizedReference)
		{
			string reference;
			if (useRuggedizedReference && !string.IsNullOrEmpty(rack.RuggedizedReference))
				reference = rack.RuggedizedReference;
			else
				reference = rack.Ref;

			IItem rackElement = parent.Items.FirstOrDefault(it => it.Reference == reference);
			if (rackElement != null)
			{
				rackElement.Quantity += 1;
			}
			else
			{
				rackElement = new Item(_notifyDelegate);
				rackElement.Reference = reference;
				parent.AddItem(rackElement);
			}
			AddAccessories(parent, rack);
		}

		private void AddGateway(IItem parent, string reference) 
		{
			// A missing Gateway catalog skips the gateway silently, while an unknown reference is
			// logged and skipped. The product found is used only for this check.
			ICatalog catalog = CatalogManager.Instance.GetCatalog("Gateway");
			if (catalog == null)
				return;

			MELSALIO.PSxBuilder.ProductCatalog.Product.Product product = catalog.GetProductFromReference<MELSALIO.PSxBuilder.ProductCatalog.Product.Product>(reference);
			if (product == null)
			{
				ApplicationContext.Logger.Error("Unable to find the gateway \'{0}\'", true, reference);
				return;
			}

			IItem gatewayItem = parent.Items.FirstOrDefault(candidate => candidate.Reference == reference);
			if (gatewayItem == null)
			{
				gatewayItem = new Item(_notifyDelegate);
				gatewayItem.Reference = gatewayItem.Reference = reference;
				gatewayItem.Quantity = 1;
				parent.AddItem(gatewayItem);
			}
			else
			{
				gatewayItem.Quantity += 1;
			}
		}

		/// <summary>
		/// Quantities multiply down the package tree, and every level is added to the same parent.
		/// For example, device quantity 2 with a package of 3 gives 6, and a child package of 4
		/// inside it gives 2 × 3 × 4 = 24.
		/// </summary>
		private void AddItemPackage(IItem parent, IItemPackage package, string location, int parentPackageQuantity = 1)
		{
			// A package without an item is skipped together with all its child packages.
			if (package.Item == null)
				return;

			IItem itemElement = parent.Items.FirstOrDefault(candidate => candidate.Reference == package.Reference);
			if (itemElement == null)
			{
				itemElement = new Item(_notifyDelegate);
				itemElement.Location = location;
				itemElement.Product = package.Cast<IProduct>();
				itemElement.Quantity = parentPackageQuantity * package.Quantity;
				parent.AddItem(itemElement);
			}
			else
				itemElement.Quantity += parentPackageQuantity * package.Quantity;

			foreach (IItemPackage childPackage in package.Items)
				AddItemPackage(parent, childPackage, location, parentPackageQuantity * package.Quantity);
		}

		/// <summary>
		/// A null profile adds nothing. All its packages get an empty location.
		/// </summary>
		private void AddProfile(IItem parent, MELSALIO.PSxBuilder.Interface.Product.IProfile profile, int quantity = 1)
		{
			if (profile == null)
				return;

			foreach (IItemPackage package in profile.Items)
				AddItemPackage(parent, package, string.Empty, quantity);
		}

		private IItem AddArea(IItem parentItem, string areaName)
		{
			// Drops and islands with the same area name share one area. SingleOrDefault throws
			// InvalidOperationException if two children already share the location.
			IItem area = parentItem.Items.SingleOrDefault(item => item.Location == areaName);
			if (area == null)
			{
				area = new Item(_notifyDelegate);
				area.Location = areaName;
				parentItem.AddItem(area);
			}
			return area;
		}

		public IItem BuildHierarchy(IPlant plant)
		{
			_inhibitChanges = true;

			_rootItem.Clear();

			// Groups are added only for profiles with at least one item, so no empty network or
			// software group appears.
			if (plant.ControlNetwork != null &&
				plant.ControlNetwork.Profile != null &&
				plant.ControlNetwork.Profile.Items.Any())
			{
				IItem networkGroup = AddItemGroup(ControlNetworkLocation);
				AddProfile(networkGroup, plant.ControlNetwork.Profile);
			}

			if (plant.SoftwareConfiguration != null &&
				plant.SoftwareConfiguration.Profile != null &&
				plant.SoftwareConfiguration.Profile.Items.Any())
			{
				IItem softwareGroup = AddItemGroup(SoftwareItemName);
				AddProfile(softwareGroup, plant.SoftwareConfiguration.Profile);
			}

			foreach (IControlUnit controlUnit in plant.ControlUnits)
			{
				// Units without an old configuration or without buses are skipped. The rest must
				// hold a ConfigurationV3, or the casts below throw.
				if (controlUnit.OldConfiguration == null ||
					!controlUnit.OldConfiguration.Bus.Any())
					continue;

				IItem controlUnitItemGroup = AddItemGroup(controlUnit.Name);
				if (((ConfigurationV3)controlUnit.OldConfiguration).NetworkBus.BusList.Any())
				{
					// The Device group is added before knowing whether any bus fills it, and it is
					// removed below if it stays empty.
					Item controlUnitBusGroup = new Item(_notifyDelegate);
					controlUnitBusGroup.Location = "Device";
					controlUnitItemGroup.AddItem(controlUnitBusGroup);
					foreach (IConfNetworkBus bus in ((ConfigurationV3)controlUnit.OldConfiguration).NetworkBus.BusList)
					{
						// Only Ethernet buses bring an infrastructure profile, looked up by name
						// among Network profiles; a name that finds nothing adds nothing.
						if (bus.EnumType == BusTypeEnum.Ethernet && bus.InfraProfile != null)
						{
							MELSALIO.PSxBuilder.ProductCatalog.Product.Profile busInfrastructureProfile = ProfileManager.Instance.GetProfile(bus.InfraProfile.ProfileName, "Network", false, ProfileLocationEnum.ALL_WRITABLE_LOCATIONS) as MELSALIO.PSxBuilder.ProductCatalog.Product.Profile;
							if (busInfrastructureProfile != null)
							{
								AddProfile(controlUnitBusGroup, busInfrastructureProfile);
							}
						}

						if (bus.BusMaster != null)
						{
							if (bus.BusMaster is IConfNetworkGatewayBusMaster)
								AddGateway(controlUnitBusGroup, bus.BusMaster.ModuleReference);
						}
						if (bus.DeviceList == null || bus.DeviceList.DeviceList == null)
							continue;

						foreach (IConfPackage package in bus.DeviceList.DeviceList)
						{
							// Each device package adds its profile with the package quantity as
							// multiplier.
							MELSALIO.PSxBuilder.ProductCatalog.Product.Profile deviceProfile = ProfileManager.Instance.GetProfile(package.ProfileName, "Device", false, ProfileLocationEnum.ALL_WRITABLE_LOCATIONS) as MELSALIO.PSxBuilder.ProductCatalog.Product.Profile;
							if (deviceProfile != null) 
								AddProfile(controlUnitBusGroup, deviceProfile, package.Quantity);
						}
					}
					if (!controlUnitBusGroup.Items.Any())
						controlUnitItemGroup.RemoveItem(controlUnitBusGroup);
				}

				// Drops put racks, modules and other products under their area, and islands put
				// the STB modules of every segment under theirs.
				foreach (Conf_Bus bus in ((ConfigurationV3)controlUnit.OldConfiguration).Bus)
				{
					if (bus.Drop != null)
					{
						foreach (Conf_Drop drop in bus.Drop)
						{
							IItem dropArea = AddArea(controlUnitItemGroup, drop.AreaName);
							foreach (Conf_Rack rack in drop.Rack)
							{
								AddBackPlane(dropArea, rack, drop.UseRuggedizedHardware);
								foreach (Conf_Module module in rack.Module)
								{
									AddModule(dropArea, module, drop.UseRuggedizedHardware);
								}
							}
							foreach (IItemWithConfAccessory product in drop.ProductList)
							{
								AddProduct(dropArea, product);
							}
						}
					}
					foreach (Conf_Island island in bus.Island)
					{
						IItem islandArea = AddArea(controlUnitItemGroup, island.AreaName);
						foreach (Conf_Segment segment in island.Segment)
						{
							foreach (Conf_STB_Module module in segment.Module)
							{
								AddModule(islandArea, module);
							}
						}
					}
				}
			}

			// Only once the tree is complete are notifications let through and the root's recorded
			// changes cleared.
			_inhibitChanges = false;
			_rootItem.ClearChanges();

			// Callers get the root's CloneRecursively result, not the root that later builds clear
			// and refill.
			return _rootItem.CloneRecursively();
		}
    }
}
