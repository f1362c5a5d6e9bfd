/*
 * Builds a bill of materials from a plant model, and reads and writes it as version 02.00 XML in
 * the project folder. CreateBOMModelFromPlant walks the control network, the software
 * configuration and each controller's buses, drops, racks, islands and profiles. It collects Items
 * into a tree of ItemGroups held in _records, then flattens that tree into Configuration.
 * Identical references within one group are merged by raising Quantity instead of adding a new
 * Item. Spare counts survive a rebuild or load because the previous BOM is kept in _bomForSpare
 * and copied onto items that match by location and reference, while user-added items live apart in
 * AddedItems with their own file and hash.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Event;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Profile;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial
{
    /// <summary>
    /// Keeps three material sets: Configuration, rebuilt from the plant; AddedItems, saved to
    /// extendedBOM.xml; and a private set used only as the source of Spare values.
    /// </summary>
    public class BOMModel : LegacyModelBase
    {
        /// <summary>
        /// Captured once in a static field; the path properties read its ProjectFolder on each
        /// access, so they follow whatever folder it reports at that moment.
        /// </summary>
        private static readonly IEnvironment _environment = ApplicationContext.Environment;
        /// <summary>
        /// Suffix letters that mark a hardened reference; IsHardReference accepts either,
        /// HardReference appends H and AlternativeHardReference appends C.
        /// </summary>
        private static char _hardenSufixWithH = 'H';
        private static char _hardenSufixWithC = 'C';
        private static ConfigurationBuilder _configuration = ConfigurationBuilder.Instance;

        /// <summary>
        /// Location and material-type names given to built items; Device also names the pseudo area
        /// that groups each controller's bus equipment.
        /// </summary>
        public const string CONTROL_NETWORK_LOCATION = "Control Network";

        public const string SOFTWARE_DEVICE_TYPE_NAME = "Software";
        public const string GATEWAY_DEVICE_TYPE_NAME = "Gateway";
        public const string NETWORK_DEVICE_TYPE_NAME = "Network";
        public const string DEVICE_BUS_TYPE_NAME = "Device";

        /// <summary>
        /// File name of the user-added items, placed beside BOM.xml in the project folder.
        /// </summary>
        private const string _extendedBOM = "extendedBOM.xml";
        private const string _userImputs = "userImputs";

        /// <summary>
        /// Top-level groups, one per control network, software configuration and controller with an
        /// old configuration; cleared at the start of each build and then flattened into
        /// Configuration.
        /// </summary>
        private List<ItemGroup> _records = new List<ItemGroup>();

        /// <summary>
        /// Stores last loaded hash
        /// </summary>
        private string _LastLoadedHash;
        /// <summary>
        /// Stores last saved Hash
        /// </summary>
        private string _LastUserHash;

        /// <summary>
        /// Set by SerialiseList when a write throws; Save clears it first so its result covers only
        /// the writes of that call.
        /// </summary>
        private bool _saveFailed;
        private Materials _configuredItems;
        /// <summary>
        /// Previous BOM whose Spare values are copied onto matching items by
        /// AddAllSpareBackInConfiguration; set from a file in Load or from the old Configuration in
        /// CreateBOMModelFromPlant.
        /// </summary>
        private Materials _bomForSpare;
        private Materials _userItems;
        public BOMModel()
        {
            // Both sets start non-null so Configuration and AddedItems can be read before any
            // build or load.
            Configuration = new Materials();
            AddedItems = new Materials();
        }

        public Materials Configuration {
            get { return _configuredItems; }
            private set { _configuredItems = value;  }
        }

        public Materials AddedItems
        {
            get { return _userItems; }
            private set { _userItems = value;  }
        }

        public string BOMOutputFilePath
        {
            get
            {
                // Default file for Load when no name is given; Save writes wherever its caller
                // points.
                return System.IO.Path.Combine(_environment.ProjectFolder, "BOM.xml");
            }
        }

        public string BOMUserInputsFilePath
        {
            get
            {
                return System.IO.Path.Combine(_environment.ProjectFolder, _extendedBOM);
            }
        }

        public string ExcelOutputFilePath
        {
            get
            {
                // Comes from a resource constant, not from the project folder like the two XML
                // paths.
                return Resources.Constants.BillOfMaterial_BOM_EXCEL_EXPORT_FILE;
            }
        }

        public override bool Init(string configurationFileName)
        {
            // Nothing is set up here; the argument is ignored and data arrives through Load,
            // LoadAdditionalReferences or CreateBOMModelFromPlant.
            return true;
        }

        public bool LoadAdditionalReferences(){
			
			bool result = false;
			
            // Counts as already loaded when the file exists and its hash equals the one recorded
            // at the last load or save, so an unchanged file is not deserialized again.
            bool loaded = File.Exists(BOMUserInputsFilePath) && _LastUserHash == HashFile.Hash(BOMUserInputsFilePath);
            if (!loaded)
            {
                //clear the list before loading
                _userItems = null;
                // LoadBOMXmlFile returns null for a missing file, wrong version or read error; the
                // stored hash then becomes null, so the next call reads the file again.
                _LastUserHash = LoadBOMXmlFile(BOMUserInputsFilePath, ref _userItems);
                loaded = _LastUserHash != null;
                result |= loaded;
            }
			
			// When nothing was deserialized, AddedItems is replaced by an empty set with a list,
			// so callers can enumerate it after a failed load.
			if(_userItems==null){
				
				_userItems = new Materials();
		        _userItems.Items = new List<IItem>();
			}

            // True for an unchanged file or a successful load, false when the file is missing or
            // could not be read.
            return loaded;
        }

        public override bool Load(string fileName=null)
        {
			bool result = false;
			
			// A null or empty name falls back to BOM.xml in the project folder.
			string bomFile= string.IsNullOrEmpty(fileName)?BOMOutputFilePath:fileName;
            string userFile = BOMUserInputsFilePath;
			
			// The file goes into _bomForSpare, not Configuration: only its Spare values are used,
			// copied onto items already in Configuration, and file items with no match are not
			// added.
			this._LastLoadedHash = LoadBOMXmlFile(bomFile, ref _bomForSpare);
			
			bool loaded= this._LastLoadedHash != null;
			result = loaded;
            if(loaded){
				 AddAllSpareBackInConfiguration();
			}
			
            return loaded;

        }
		
		//Read a BOM file as typed materials => returns the hash of the loaded file
		public string LoadBOMXmlFile(string fileName, ref Materials Root)
        {
			 // Root is reset first so a missing file leaves the caller's set null; on a version
			 // mismatch Root keeps the deserialized object even though null is returned, so the
			 // return value tells whether the load counts.
			 Root = null;
			 string loadedHash=null;
			 
            try
            {
                XmlSerializer serializer = null;
                if (!System.IO.File.Exists(fileName))
                {
                    ApplicationContext.Logger.Debug(string.Format("Error Loading bom from file : {0} : {1}", fileName, "File does not exists"));
                    return null;
                }
                serializer = new XmlSerializer(typeof(Materials));
                ApplicationContext.Logger.Debug(string.Format("Load bom from file : {0}", fileName));
                using (XmlReader reader = XmlReader.Create(fileName ))
                {
                    Root = (Materials)serializer.Deserialize(reader);
                }
                if (Root != null)
                {
                    // Only version 02.00 is accepted; a file with no Version or any other value is
                    // rejected with an error log.
                    if (Root.Version==null )
                    {
                        ApplicationContext.Logger.Error(string.Format("Wrong BOM version cannot read file : {0} at version {1}", fileName, 1));
                        return null;
                    }
                    if (Root.Version != "02.00")
                    {
                        ApplicationContext.Logger.Error(string.Format("Wrong BOM version cannot read file : {0} at version {1}", fileName, (Root == null) ? "" : Root.Version));
                        return null;
                    }
					
                }
							
                // The hash is taken only after a successful read and is what callers store to
                // detect later changes; a file that deserializes to null still returns a hash.
                loadedHash= HashFile.Hash(fileName);
            }
            catch (Exception error)
            {
                // Any exception from reading or deserializing is logged and turned into a null
                // return.
                ApplicationContext.Logger.Error(string.Format("Error Loading bom from file : {0} : {1}", fileName, error.Message));
                return null;
            }
            return loadedHash;
        }

        public bool CreateBOMModelFromPlant(IPlant plant)
        {
			// The current items become the spare source before Configuration is replaced, so Spare
			// values set on the old build are reapplied to the new one at the end.
			_bomForSpare=_configuredItems;
			// The two creation hashes are carried across the rebuild; everything else in the old
			// Configuration is dropped.
			string unityOutputHash = Configuration != null ? Configuration.CreationUnityOutputFileHash : "";
            string configurationEditorOutputHash = Configuration != null ? Configuration.CreationConfigurationEditorOutputFileHash : "";
            Configuration = new Materials();
            Configuration.CreationUnityOutputFileHash = unityOutputHash;
            Configuration.CreationConfigurationEditorOutputFileHash = configurationEditorOutputHash;
			
            // A null plant still leaves Configuration emptied, and the method returns false.
            if (plant == null)
                return false;

            // Records from a previous build are dropped so items are not counted twice.
            _records.Clear();
			ItemGroup group=null;
            if (plant.ControlNetwork != null)
            {
                group = AddItemGroup(plant.ControlNetwork);
                AddProductProfile(plant.ControlNetwork.Profile, group, null, plant.ControlNetwork.Name, CONTROL_NETWORK_LOCATION, NETWORK_DEVICE_TYPE_NAME);
            }

            if (plant.SoftwareConfiguration != null)
            {
                group = AddItemGroup(plant.SoftwareConfiguration);
                AddProductProfile(plant.SoftwareConfiguration.Profile, group, null, plant.SoftwareConfiguration.Name, SOFTWARE_DEVICE_TYPE_NAME, SOFTWARE_DEVICE_TYPE_NAME);
            }

            foreach (IControlUnit controlUnit in plant.ControlUnits)
            {
                // Controllers without an old configuration get no group; for the rest the
                // configuration is cast to ConfigurationV3, and the cast throws for any other
                // type.
                if (controlUnit.OldConfiguration == null)
                    continue;

                ItemGroup plantGroup = AddItemGroup(controlUnit);

                //Add bus 
                IArea deviceArea = new RemoteAreaDataModel { Name = DEVICE_BUS_TYPE_NAME };
                // A pseudo area named Device collects network infrastructure, gateways and bus
                // devices of all buses of this controller in one subgroup.
                group = AddItemGroup(deviceArea, plantGroup);

                foreach (var bus in ((ConfigurationV3)controlUnit.OldConfiguration).NetworkBus.BusList)
                {
                    // For a controller CU1 and a bus named Eth1, every item from this bus is given
                    // the pair CU1/Device and Eth1 as its location arguments.
                    string locationFullName = bus.Name;
                    //Ethernet profile 
                    if (bus.EnumType == BusTypeEnum.Ethernet)
                    {
                        if (bus.InfraProfile != null)
                        {
                            // Profiles are looked up by name across all writable locations; a name
                            // that resolves to nothing, or to another profile class, is skipped
                            // without a log.
                            Profile.Profile infraProfile = ProfileManager.Instance.GetProfile(bus.InfraProfile.ProfileName, "", false, ProfileLocationEnum.ALL_WRITABLE_LOCATIONS) as Profile.Profile;
                            if (infraProfile != null)
                                AddProductProfile(infraProfile, plantGroup, group, controlUnit.Name + "/" + DEVICE_BUS_TYPE_NAME, locationFullName, NETWORK_DEVICE_TYPE_NAME);
                        }
                    }

                    //Gateway  reference
                    if (bus.BusMaster != null)
                        if (bus.BusMaster is IConfNetworkGatewayBusMaster)
                            AddGateway(((IConfNetworkGatewayBusMaster)bus.BusMaster).ModuleReference, plantGroup, group, controlUnit.Name + "/" + DEVICE_BUS_TYPE_NAME, locationFullName);

                    //Bus devices 
                    if (bus.DeviceList == null || bus.DeviceList.DeviceList == null)
                        continue;

                    // Each device's Quantity is passed on and multiplies the package counts inside
                    // AddProductProfile.
                    foreach (var device in bus.DeviceList.DeviceList)
                    {
                        Profile.Profile deviceProfile = ProfileManager.Instance.GetProfile(device.ProfileName, "", false, ProfileLocationEnum.ALL_WRITABLE_LOCATIONS) as Profile.Profile;
                        if (deviceProfile != null)
                            AddProductProfile(deviceProfile, plantGroup, group, controlUnit.Name + "/" + DEVICE_BUS_TYPE_NAME, locationFullName, DEVICE_BUS_TYPE_NAME, device.Quantity);
                    }
                }

                //Add Bus IO
                foreach (var bus in ((ConfigurationV3)controlUnit.OldConfiguration).Bus)
                {
                    // Drops describe rack-based IO; the island loop further down runs whether or
                    // not a bus has drops.
                    if (bus.Drop != null)
                    {
                        foreach (var drop in bus.Drop)
                        {
                            IArea area = null;
                            // A bus type starting with XBus gives a local area, any other or null
                            // type a remote one; bus.Num must parse as an integer or int.Parse
                            // throws here.
                            if (bus.Type != null && bus.Type.StartsWith("XBus"))
                                area = new LocalAreaDataModel { Name = drop.AreaName, Id = int.Parse(bus.Num) };
                            else
                                area = new RemoteAreaDataModel { Name = drop.AreaName, Id = int.Parse(bus.Num) };

                            // Each drop gets its own area group under the controller, even when
                            // two drops share an area name, so identical modules in separate drops
                            // are counted separately.
                            ItemGroup areaGroup = AddItemGroup(area, plantGroup);
                            string topologicAddress = controlUnit.Name + "/" + area.Name;

                            foreach (var rack in drop.Rack)
                            {
                                 // Bus 1, drop 2, rack 0 gives Bus 1/Drop 2/Rack 0; a null drop
                                 // number leaves out the drop part, giving Bus 1/Rack 0.
                                 string locationFullName = string.Format("Bus {0}{1}/Rack {2}", bus.Num, drop.Num == null ? "" : string.Format("/Drop {0}", drop.Num), rack.Num);
                                 // The rack is cast to Conf_Rack, and the drop's ruggedized flag
                                 // selects the rack's ruggedized reference when one is set.
                                 AddBackPlane(plantGroup, areaGroup, (Conf_Rack)rack, "BackPlane", topologicAddress, locationFullName, drop.UseRuggedizedHardware);

                                foreach (var module in rack.Module)
                                {
                                    // Modules merge by reference within the area group, so the
                                    // same module in two racks of one drop becomes one item with
                                    // Quantity 2.
                                    AddModule(plantGroup, areaGroup, module, topologicAddress, locationFullName, drop.UseRuggedizedHardware);
                                }
                            }
                        }
                    }

                    foreach (var island in bus.Island)
                    {
                        // Each island becomes a new distributed area group named after the
                        // island's area.
                        IArea area = new DistributedAreaDataModel();
                        area.Name = island.AreaName;

                        ItemGroup areaGroup = AddItemGroup(area, plantGroup);
                        string topologicAddress = controlUnit.Name + "/" + area.Name;

                        foreach (var segment in island.Segment)
                        {
                            // Bus 3, island key 1, segment 0 gives Bus 3/Island 1/Segment 0.
                            string locationFullName = string.Format("Bus {0}/Island {1}/Segment {2}", bus.Num, island.IslandKey, segment.Index);
                            foreach (var module in segment.Module)
                            {
                                // Five arguments match only the IConfSTBModule overload, which has
                                // no ruggedized choice.
                                AddModule(plantGroup, areaGroup, module, topologicAddress, locationFullName);
                            }
                        }
                    }
                }
            }

            // Only the items of each record and of its direct child groups are copied; the build
            // above never nests groups deeper than that.
            if (_records.Count > 0)
            {
                foreach (var record in _records)
                {
                    this.Configuration.Items.AddRange(record.Items);
                    foreach (var grp in record.ItemGroups)
                    {
                        this.Configuration.Items.AddRange(grp.Items);
                    }

                }
				
				// Spare values are reapplied only when something was built; with no records
				// Configuration stays empty.
				AddAllSpareBackInConfiguration();
            }

            return true;
        }
		
		private void AddAllSpareBackInConfiguration()
		{
			// Nothing happens unless both sets and their lists exist and the spare source holds at
			// least one item.
			if(
			_configuredItems!=null 
			&& _configuredItems.Items!=null
			&& _bomForSpare!=null
			&& _bomForSpare.Items!=null
			&& _bomForSpare.Items.Count>0
			){
				foreach(IItem item in _bomForSpare.Items)
				{
					// An exception for one item is swallowed so the remaining items are still
					// processed.
					try
					{
						// Items match on both Location and Ref; only the first match is updated,
						// and when the source holds duplicates the last one wins. A source item
						// Ref X at Bus 1/Rack 0 with Spare 2 sets Spare 2 on the built X at that
						// location.
						IItem found= this._configuredItems.Items.FirstOrDefault(i=> i.Location==item.Location && i.Ref == item.Ref);
						if(found!=null)found.Spare=item.Spare;
						
					}
					catch
					{
					
					}
				}
			}
		}
        /// <summary>
        ///  Add a group of items to the records, or to the parent group when one is given.
        /// </summary>
        /// <param name="itemGroup">Source group whose name is used</param>
        /// <param name="parentGroup">Parent group, or null for a top level record</param>
        private ItemGroup AddItemGroup(IItemGroup itemGroup, ItemGroup parentGroup = null)
        {
            // Only the name is copied; a new group is made on every call, so two calls with the
            // same source give two sibling groups.
            ItemGroup group = new ItemGroup();
            group.Name = itemGroup.Name;
            if (parentGroup == null)
                _records.Add(group);
            else
                parentGroup.ItemGroups.Add(group);
            return group;
        }

        public override bool Save(string fileName)
        {
			// Cleared before the two writes so a failure in either shows in the result.
			_saveFailed = false;
			// Both hashes are refreshed from the written files, so LoadAdditionalReferences right
			// after a save finds the user file unchanged; an empty set deletes its file and stores
			// a null hash.
			this._LastLoadedHash=SerialiseList(fileName, Configuration);
            this._LastUserHash = SerialiseList(BOMUserInputsFilePath, AddedItems);
            return !_saveFailed;
        }

        public bool MergeAdditionalReferences(string fileName)
        {
			 // Writes a combined list without changing Configuration or AddedItems: configuration
			 // items are shared by reference, while added items are copied with the Item copy
			 // constructor.
			 Materials list = new Materials();
            list.Items = new List<IItem>(Configuration == null ? null : Configuration.Items);
            if (AddedItems != null)
                foreach (Item item in AddedItems.Items)
                {
                    list.Items.Add(new Item(item));
                }
			
			SerialiseList(fileName, list);
			
            // True is returned whether or not the write succeeded; a failure shows only in the log
            // and in _saveFailed.
            return true;
        }


        public static bool IsHardReference(string reference)
        {
            // The last character is compared after upper-casing, so ABCH and abch both count as
            // hard; null and empty are not hard.
            return !string.IsNullOrEmpty(reference) && ((reference.ToUpperInvariant()[reference.Length - 1] == _hardenSufixWithH) || reference.ToUpperInvariant()[reference.Length - 1] == _hardenSufixWithC);
        }

        public static string HardReference(string reference)
        {
            // Hard or null references are returned unchanged; otherwise H is appended, so ABC
            // becomes ABCH and ABCH stays ABCH.
            return IsHardReference(reference) || reference==null ? reference : reference + _hardenSufixWithH;
        }

        public static string AlternativeHardReference(string reference)
        {
            // Same rule with C: ABC becomes ABCC, while ABCH is already hard and stays ABCH.
            return IsHardReference(reference) || reference == null ? reference : reference + _hardenSufixWithC;
        }

        public static string WeakReference(string reference)
        {
            // Drops the last character of a hard reference, so ABCH and ABCC both become ABC; a
            // reference without either suffix comes back unchanged.
            return IsHardReference(reference) && reference != null ? reference.Substring(0, reference.Length - 1) : reference;
        }

        private void ConfigurationHasChanged(object sender, IConfigurationImpactEventArgs e)
        {
        }

        private Item AddModule(ItemGroup group, ItemGroup subGroup, IConfModule module, string location, string topologicAddress, bool useRuggedizedReference)
        {
            string reference;
            
            
            
            // The ruggedized reference is used only when the caller asks for it and the module has
            // a non-empty one; it then becomes both Name and Ref of a new item.
            if (useRuggedizedReference && !string.IsNullOrEmpty(module.RuggedizedReference))
                reference = module.RuggedizedReference;
            else
                reference = module.Ref;
			
			Item item=null;
			// Duplicates are found by Name in the subgroup when one is given, otherwise in the
			// group; a match gains one unit plus the module's accessories instead of a new item.
			if (subGroup != null)
				{
                   item = subGroup.Items.FirstOrDefault(it => it.Name == reference) as Item;
				} 
            else if (group != null)
				 {
	                   item = group.Items.FirstOrDefault(it => it.Name == reference) as Item;
				 }
            if (item != null)
            {
                item.Quantity += 1;
                item.AddAccessories<IConfModule>(group, subGroup, location, module);
            }
            else
            {
                // A new item goes into the same group that was searched, so the next identical
                // reference merges with it.
                item = new Item(group, subGroup, location, module, topologicAddress);
                item.Ref = reference;
                item.Name = reference;
                if (subGroup != null)
                    subGroup.Items.Add(item);
                else
                    group.Items.Add(item);
            }
            return item;
        }

        private Item AddModule(ItemGroup group, ItemGroup subGroup, IConfSTBModule module, string location, string topologicAddress)
        {
            Item item=null;
                    if (subGroup != null)
                    {
                        // Same merge-by-Name rule as the other overload, keyed on module.Ref; here
                        // only Name is set after construction.
                        item = subGroup.Items.FirstOrDefault(it => it.Name == module.Ref) as Item;
                    }
                    else if (group != null)
                    {
                        item = group.Items.FirstOrDefault(it => it.Name == module.Ref) as Item;
                    }
                    if (item != null)
                    {
                        item.Quantity += 1;
                        item.AddAccessories<IConfSTBModule>(group, subGroup, location, module);
                    }
                    else
                    {
                        item = new Item(group, subGroup, location, module, topologicAddress);
                        item.Name = module.Ref;
                        if (subGroup != null)
                            subGroup.Items.Add(item);
                        else
                            group.Items.Add(item);
                    }
                return item;
            
        }

        private void AddBackPlane(ItemGroup group, ItemGroup subGroup, Conf_Rack rack,
string description, string location, string topologicAddress, bool useRuggedizedReference)
        {
            string reference;
            // Racks follow the module rule: ruggedized reference when asked for and present, merge
            // by Name in the subgroup or group, otherwise a new item carrying the given
            // description.
            if (useRuggedizedReference && !string.IsNullOrEmpty(rack.RuggedizedReference))
                reference = rack.RuggedizedReference;
            else
                reference = rack.Ref;

            Item item = null;
            if (subGroup != null)
            {
                item = subGroup.Items.FirstOrDefault(it => it.Name == reference) as Item;
            }
            else if (group != null)
            {
                item = group.Items.FirstOrDefault(it => it.Name == reference) as Item;
            }
            if (item != null)
            {
                item.Quantity += 1;
                item.AddAccessories<Conf_Rack>(group, subGroup, location, rack);
            }
            else
            {
                item = new Item(group, subGroup, location, rack, description, topologicAddress);
                item.Name = reference;
                item.Ref = reference;
                ItemGroup itemParentGroup = subGroup != null ? subGroup : group;
                itemParentGroup.Items.Add(item);
            }

        }

        private void AddGateway(string reference, ItemGroup parentGroup, ItemGroup group,string fullLocationName, string topologicalAddress)
        {
            // Gateways are looked up in the catalog named Gateway; without that catalog the
            // gateway is skipped with no log, and an unknown reference is logged as an error and
            // skipped.
            IGenericCatalog catalog = (IGenericCatalog)CatalogManager.Instance.GetCatalog(GATEWAY_DEVICE_TYPE_NAME);
            if (catalog == null)
                return;

            Product.Product product = catalog.GetProductByRef<Product.Product>(reference, catalog);
            if (product == null)
            {
                ApplicationContext.Logger.Error("Unable to find the gateway '{0}'", true, reference);
                return;
            }

            // Items merge by reference in the subgroup when given, otherwise the parent group; a
            // repeated gateway only raises Quantity by one.
            ItemGroup itemParentGroup = group != null ? group : parentGroup;
            Item item = itemParentGroup.Items.FirstOrDefault(candidate => candidate.Name == reference) as Item;
            if(item == null)
            {
                item = new Item(parentGroup, group);
                item.Ref = item.Name = reference;
                // The description is the product's ShortDescEN property value.
                item.Description = product.GetPropertyValue("ShortDescEN");
                item.Location = fullLocationName;
                item.TopologicAddress = topologicalAddress;
                item.Quantity = 1;
                item.MaterialType = GATEWAY_DEVICE_TYPE_NAME;
                
                itemParentGroup.Items.Add(item);
            }
            else
            {
                item.Quantity += 1;
            }
        }

        private void AddProductProfile(IProfile profile, ItemGroup group, ItemGroup subGroup, string fullLocationName, string topologicAddress, string materialType = NETWORK_DEVICE_TYPE_NAME, int quantity = 1)
        {
            if (profile == null)
                return;


            // Any exception stops the remaining packages of this profile without a log; items
            // added before it stay in their groups.
            try
            {
			// Each product package inside each subprofile package yields one item; packages with a
			// null object are logged and skipped.
			foreach (var subProfilePackage in profile.SubProfiles)
                {
                    if (subProfilePackage.Object == null)
                    {
                        ApplicationContext.Logger.Error("Issue while adding a product in AddProductProfile", false);
                        continue;
                    }
				
                    foreach (var productPackage in subProfilePackage.Object.Packages)
                    {
                        if (productPackage.Object == null)
                        {
                            ApplicationContext.Logger.Error("Issue while adding a product in AddProductProfile", false);
                            continue;
                        }
                        // Each product becomes a Conf_Module so it reuses the module merge logic
                        // with the ruggedized choice off.
                        var conf = new Conf_Module { Ref = productPackage.Object.Reference };
                        conf.Description = productPackage.Object.ShortDescription;
                        ItemGroup targetGroup = subGroup != null ? subGroup : group;
                        Item existing = targetGroup.Items.FirstOrDefault(it => it.Name == conf.Ref) as Item;
                        // The existing count is read before AddModule, because AddModule adds one
                        // to a reused item and that value is then overwritten: an item at 4
                        // becomes 5 there, is set to 6 below and ends at 6 + 4 = 10.
                        var previous = existing != null ? existing.Quantity : 0;
                        Item item = AddModule(group, subGroup, conf, fullLocationName, topologicAddress, false);
                        item.MaterialType = materialType;
                        // The count computed here is added to the count a reused item already had.
                        // A package quantity of 0 counts as 1. For example profile quantity 2,
                        // package quantity 0 and device quantity 3 give 2 * 1 * 3 = 6.
                        item.Quantity = subProfilePackage.Quantity * (productPackage.Quantity == 0 ? 1 : productPackage.Quantity);
                        item.Quantity *= quantity;
                        item.Quantity += previous;
                    }
                }
            }
            catch { }
        }

        private string SerialiseList(string fileName, Materials list)
        {
            // Only a non-empty set is written; an empty or missing set removes the file instead,
            // and a failed delete is logged as a warning.
            if (list != null && list.Items != null && list.Items.Count > 0)
            {
                try
                {
                    // The version is stamped on every write so LoadBOMXmlFile accepts the file
                    // later.
                    list.Version = "02.00";
                    XmlSerializer serializer = new XmlSerializer(typeof(Materials));
                    using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
                    {
                        serializer.Serialize(writer, list);
                    }
                    ApplicationContext.Logger.Debug(string.Format(" {0} : Saved Successfuly", fileName));
                }
                catch (Exception error)
                {
                    // A write failure is logged and flags _saveFailed but does not stop the
                    // method.
                    ApplicationContext.Logger.Error(string.Format("Error saving {1}:{0}", error.Message, fileName));
                    _saveFailed = true;
                }
			    // The hash of whatever is at the path after the write attempt is returned, even
			    // after a failure.
			    return HashFile.Hash( fileName);
            }
            else
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                catch (Exception error)
                {
                    ApplicationContext.Logger.Warning(string.Format(" Delete {1}:{0}", error.Message, fileName));
                }
            // Null tells the caller that no file was written.
            return null;
        }
    }
}
