/*
 * Wraps one catalog rack with the modules and accessories chosen for it. Assigning Reference
 * resolves the rack from PACCatalog and rebuilds the slot list; until then Rack is null and Size
 * is zero. Fill status, free slots and the current totals are recomputed on each read from the
 * packages of AssociatedModulePool, and the IRack members forward to the resolved rack.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class RackPackage : Package<IRack>, IRackPackage
    {
        /// <summary>
        /// Holds the reference string exactly as assigned, even when the catalog lookup finds no
        /// rack.
        /// </summary>
        private string _Reference = null;

        public RackPackage()
        {
            Rack = null;
            AssociatedModulePool = new ModulePoolDataModel();
            ModulePackageList = new List<IModulePackage>();
            AccessoryPackageListDataModel = new List<IAccessoryPackage>();
            SlotList = new List<ISlot>();
        }

        public int Id { get; set; }

        public IRack Rack { get; private set; }

        public List<ISlot> SlotList { get; set; }

        public string Reference
        {
            get { return _Reference; }
            // Setting the reference resolves the rack, first by reference and then by rugged
            // reference, and replaces the slots with one slot per rack slot.
            set
            {
                _Reference = value;
                // A null or empty reference is stored but starts no lookup, so the previous Rack
                // and SlotList stay as they were.
                if (string.IsNullOrEmpty(value)) return;
                var catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                // Falls back to matching the RuggedizedReference field when no rack has this
                // reference; if both lookups miss, Rack becomes null.
                Rack = catalog.GetProductFromReference<IRack>(_Reference)
                       ?? catalog.GetProductFromFieldName<IRack>("RuggedizedReference", _Reference);
                // Old slots are cleared only when a rack was found; after a failed lookup SlotList
                // keeps the previous slots while Size reads zero.
                if (Rack != null) SlotList.Clear();
                // A slot count of zero or less leaves SlotList empty.
                if (Rack == null || Rack.SlotNumber <= 0) return;
                for (var i = 0; i < Rack.SlotNumber; i++)
                {
                    Slot slot = new Slot();
                    // Positions are zero-based and looked up in BusXOnlySlots as strings: on an
                    // Ethernet rack whose list holds "0", slot 0 gets SupportsEthernet false and
                    // slot 1 gets true; on a non-Ethernet rack every slot gets false.
                    slot.SupportsEthernet = Rack.IsEthernetRack && (Rack.BusXOnlySlots == null || !Rack.BusXOnlySlots.Contains(i.ToString()));
                    slot.SupportsBusX = true;
                    slot.Position = i;
                    SlotList.Add(slot);
                }
            }
        }

        public IModulePool AssociatedModulePool { get; set; }

        public List<IModulePackage> ModulePackageList { get; set; }

        public List<IAccessoryPackage> AccessoryPackageListDataModel { get; set; }

        /// <summary>
        /// Compares the slots used in the pool with Size. A 10-slot rack gives Filled at 10 used,
        /// TooManyModules at 12, NotCompletelyFilled at 4 and Empty at 0; with no rack, Size is 0
        /// and the result is NotCompletelyFilled whatever the pool holds.
        /// </summary>
        public RackStatus FillStatus
        {
            get
            {
                if (Size == 0)
                    return RackStatus.NotCompletelyFilled;
                var numberOfSlots = GetModulePoolNumberOfSlots();
                if (numberOfSlots - Size == 0)
                    return RackStatus.Filled;
                if (numberOfSlots - Size > 0)
                    return RackStatus.TooManyModules;
                return numberOfSlots == 0 ? RackStatus.Empty : RackStatus.NotCompletelyFilled;
            }
        }

        /// <summary>
        /// Negative when the modules need more slots than the rack has: 10 slots and 12 used give
        /// -2.
        /// </summary>
        public int FreeSlots
        {
            get { return Size - GetModulePoolNumberOfSlots(); }
        }

        public int ReservedSlots { get; set; }

        public int Size
        {
            get { return Rack != null ? Rack.SlotNumber : 0; }
        }

        public int PowerConsumption3V3
        {
            get { return GetPowerConsumption3V3(); }
        }

        public int PowerConsumption24V
        {
            get { return GetPowerConsumption24V(); }
        }

        public int PowerConsumption24VExternal
        {
            get { return GetPowerConsumption24VExternal(); }
        }

        /// <summary>
        /// Counts used slots as SlotNumber times Quantity for every package whose module Type is
        /// not POWER_SUPPLY_MODULE: one package of width 2 and quantity 2 plus one of width 1 and
        /// quantity 3 give 7.
        /// </summary>
        private int GetModulePoolNumberOfSlots()
        {
            return AssociatedModulePool.ModulePackageList.Where(m => m.Module.Type != "POWER_SUPPLY_MODULE").Sum(module => module.Module.SlotNumber * module.Quantity);
        }

        /// <summary>
        /// Sums MaxCurrent_3_3V times Quantity over every package in the pool, power supplies
        /// included, then adds the rack's own 3.3 V draw; a module that is not an IMXXModule makes
        /// the cast throw.
        /// </summary>
        private int GetPowerConsumption3V3()
        {
            return AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxCurrent_3_3V * module.Quantity) + (Rack != null ? Rack.MaxCurrent_3_3V : 0);
        }

        private int GetPowerConsumption24V()
        {
            return (AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxCurrent_24V * module.Quantity)) + (Rack != null ? Rack.MaxCurrent_24V : 0);
        }

        /// <summary>
        /// Only the modules' sensor currents count here; the rack adds nothing.
        /// </summary>
        private int GetPowerConsumption24VExternal()
        {
            return (AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxSensorCurrent_24V * module.Quantity));
        }

        #region IRack interface

        /// <summary>
        /// Each IRack member below reads from Rack, returns null, zero or false while no rack is
        /// resolved, and discards any value assigned to it.
        /// </summary>
        public string Label
        {
            get { return Rack != null ? Rack.Label : null; }
            set { }
        }

        public string CategoryGroup
        {
            get { return Rack != null ? Rack.CategoryGroup : null; }
            set { }
        }

        public string Category
        {
            get { return Rack != null ? Rack.Category : null; }
            set { }
        }

        public string RuggedizedReference
        {
            get { return Rack != null ? Rack.RuggedizedReference : null; }
            set { }
        }

        public string Family
        {
            get { return Rack != null ? Rack.Family : null; }
            set { }
        }

        public string Type
        {
            get { return Rack != null ? Rack.Type : null; }
            set { }
        }

        public string LongDescription
        {
            get { return Rack != null ? Rack.LongDescription : null; }
            set { }
        }

        public string ShortDescription
        {
            get { return Rack != null ? Rack.ShortDescription : null; }
            set { }
        }

        public int PowerConsumption
        {
            get { return Rack != null ? Rack.PowerConsumption : 0; }
            set { }
        }

        public string HardwareVersion
        {
            get { return Rack != null ? Rack.HardwareVersion : null; }
            set { }
        }

        public string SoftwareVersion
        {
            get { return Rack != null ? Rack.SoftwareVersion : null; }
            set { }
        }

        public string Image
        {
            get { return Rack != null ? Rack.Image : null; }
            set { }
        }

        public bool Obsolete
        {
            get { return Rack != null && Rack.Obsolete; }
            set { }
        }

        public double Price
        {
            get { return Rack != null ? Rack.Price : 0; }
            set { }
        }

        public double NetPrice
        {
            get { return Rack != null ? Rack.NetPrice : 0; }
            set { }
        }

        [XmlIgnore]
        public IDiscountGroup DiscountGroup
        {
            get { return Rack != null ? Rack.DiscountGroup : null; }
            set { }
        }
        
        public string ReplacedWith
        {
            // Falls back to an empty string rather than null, unlike the other text members.
            get { return Rack != null ? Rack.ReplacedWith : string.Empty; }
            set { }
        }

        public IProduct ReplacementProduct { get; set; }

        [XmlIgnore]
        public IProductList AccessoryList
        {
            get { return Rack != null ? Rack.AccessoryList : null; }
            set { }
        }

        [XmlIgnore]
        public IProductList OptionList
        {
            get { return Rack != null ? Rack.OptionList : null; }
            set { }
        }

        [XmlIgnore]
        public bool NotSold
        {
            get { return Rack != null && Rack.NotSold; }
            set { }
        }

        public string DatasheetFileName
        {
            get { return Rack != null ? Rack.DatasheetFileName : null; }
            set { }
        }

        public int DatasheetPageNumber
        {
            get { return Rack != null ? Rack.DatasheetPageNumber : 0; }
            set { }
        }

        #endregion IRack interface

        /// <summary>
        /// Casts the candidate to IMXXModule, so another module type throws; it passes only when
        /// both its 3.3 V and 24 V limits reach the totals, which include the rack and any supplies
        /// already in the pool, and the external sensor total is not checked.
        /// </summary>
        public bool CheckPowerSupply(IModule powersupply)
        {
            var pwrSupply = (IMXXModule) powersupply;
            return pwrSupply.MaxCurrent_3_3V >= PowerConsumption3V3 && pwrSupply.MaxCurrent_24V >= PowerConsumption24V;
        }
    }
}
