/*
 * Wraps a catalog rack chosen by reference, together with a module pool, module and accessory
 * package lists, and one slot entry per rack position. Setting Reference looks the rack up in the
 * PAC catalog, by reference and then by ruggedized reference, and rebuilds the slots from it. Fill
 * status, free slots and the three current totals are recomputed on each read from the pool's
 * module packages and the rack. The product members forward to the chosen rack, return null, zero,
 * false or an empty string while none is set, and discard any value assigned to them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class RackPackage : Package<IRack>, IRackPackage
    {
        #region Constructor

        public RackPackage()
        {
            // Rack stays null until Reference resolves a product, and Size, FillStatus and the
            // forwarded members all handle that case.
            Rack = null;
            AssociatedModulePool = new ModulePoolDataModel();
            ModulePackageList = new List<IModulePackage>();
            AccessoryPackageListDataModel = new List<IAccessoryPackage>();
            SlotList = new List<ISlot>();
        }

        #endregion

        #region Properties

        public int Id { get; set; }


        /// <summary>
        /// Only the Reference setter assigns this.
        /// </summary>
        public IRack Rack { get; private set; }

        public List<ISlot> SlotList { get; set; }

        private string _Reference;
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                // The text is stored before the lookup, so a reference that matches nothing is
                // still kept.
                _Reference = value;
                // Null or empty leaves the previous Rack and slots as they were.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

                // When neither lookup matches, Rack becomes null.
                Rack = catalog.GetProductFromReference<IRack>(_Reference) ?? catalog.GetProductFromFieldName<IRack>("RuggedizedReference", _Reference);
                // A missing rack, or one without slots, returns before SlotList is touched, so the
                // earlier slots remain while Size reads 0.
                if (Rack == null || Rack.SlotNumber <= 0)
                {
                    return;
                }
                // The slots of a previous rack are cleared, so setting Reference again replaces
                // them with the slots of the new rack.
                SlotList.Clear();
                for (int i = 0; i < Rack.SlotNumber; i++)
                {
                    var slot = new Slot
                    {
                        SupportsEthernet = Rack.IsEthernetRack && (Rack.BusXOnlySlots == null || !Rack.BusXOnlySlots.Contains(i.ToString())),
                        SupportsBusX = true,
                        Position = i
                    };
                    SlotList.Add(slot);
                }
            }
        }

        public IModulePool AssociatedModulePool { get; set; }

        public List<IModulePackage> ModulePackageList { get; set; }

        public List<IAccessoryPackage> AccessoryPackageListDataModel { get; set; }

        /// <summary>
        /// Compares slots needed by the pool against rack size; e.g. pool 6 on a size-4 rack gives
        /// TooManyModules, pool 4 gives Filled.
        /// </summary>
        public RackStatus FillStatus
        {
            get
            {
                // A rack with no slots (none chosen or unknown) is always NotCompletelyFilled.
                if (Size == 0) return RackStatus.NotCompletelyFilled;
                int numberOfSlots = GetModulePoolNumberOfSlots();
                if ((numberOfSlots - Size) == 0) return RackStatus.Filled;
                if ((numberOfSlots - Size) > 0) return RackStatus.TooManyModules;
                // Reached only when the pool needs fewer slots than the rack has; then any nonzero
                // slot need gives NotCompletelyFilled and only an empty pool gives Empty.
                if (numberOfSlots != 0) return RackStatus.NotCompletelyFilled;
                return RackStatus.Empty;
            }
        }

        public int FreeSlots
        {
            get
            {
                // Goes negative when the pool needs more slots than the rack has. A size 8 rack
                // with a pool needing 10 gives -2, and no rack gives minus the pool's need.
                return Size - GetModulePoolNumberOfSlots();
            }
        }

        public int ReservedSlots { get; set; }

        public int Size
        {
            // Zero when no rack is set, which FillStatus checks first.
            get { return Rack == null ? 0 : Rack.SlotNumber; }
        }

        public int PowerConsumption3V3
        {
            get
            {
                return GetPowerConsumption3V3();
            }
        }

        public int PowerConsumption24V
        {
            get
            {
                return GetPowerConsumption24V();
            }
        }

        public int PowerConsumption24VExternal
        {
            get
            {
                return GetPowerConsumption24VExternal();
            }
        }
        #endregion

        #region Methods

        private int GetModulePoolNumberOfSlots()
        {
            // Each package counts its module's slot width times its quantity, and
            // POWER_SUPPLY_MODULE types take no slot. Two single-slot modules of quantity 2 plus
            // one double-slot module give 6.
            return AssociatedModulePool.ModulePackageList.Where(m=>m.Module.Type != "POWER_SUPPLY_MODULE").Sum(module => module.Module.SlotNumber * module.Quantity);
        }

        private int GetPowerConsumption3V3()
        {
            // Every pool module must be an IMXXModule or the cast throws. The rack's own draw is
            // added: modules drawing 100 at quantity 2 plus a rack drawing 50 give 250.
            return AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxCurrent_3_3V * module.Quantity) + (Rack != null ? Rack.MaxCurrent_3_3V : 0);
        }

        private int GetPowerConsumption24V()
        {
            return AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxCurrent_24V * module.Quantity) + (Rack != null ? Rack.MaxCurrent_24V : 0);
        }

        private int GetPowerConsumption24VExternal()
        {
            // Unlike the other two totals, the rack adds nothing to the external 24 V sensor
            // current.
            return AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxSensorCurrent_24V * module.Quantity);
        }

        #endregion

        #region RuggedizedReference

        public string Label
        {
            // This and the following forwarding members read the current Rack each time, and their
            // setters ignore the value.
            get { if (Rack == null) return null; return Rack.Label; }
            set { }
        }

        public string CategoryGroup
        {
            get { if (Rack == null) return null; return Rack.CategoryGroup; }
            set { }
        }

        public string Category
        {
            get { if (Rack == null) return null; return Rack.Category; }
            set { }
        }

        public string RuggedizedReference
        {
            get { if (Rack == null) return null; return Rack.RuggedizedReference; }
            set { }
        }

       #endregion

        #region IProduct

        public string Family
        {
            get { if (Rack == null) return null; return Rack.Family; }
            set { }
        }

        public string Type
        {
            get { if (Rack == null) return null; return Rack.Type; }
            set { }
        }

        public string LongDescription
        {
            get { if (Rack == null) return null; return Rack.LongDescription; }
            set { }
        }

        public string ShortDescription
        {
            get { if (Rack == null) return null; return Rack.ShortDescription; }
            set { }
        }

        #endregion

        #region IRubbishProduct

        public int PowerConsumption
        {
            get { if (Rack == null) return 0; return Rack.PowerConsumption; }
            set { }
        }

        public string HardwareVersion
        {
            get { if (Rack == null) return null; return Rack.HardwareVersion; }
            set { }
        }

        public string SoftwareVersion
        {
            get { if (Rack == null) return null; return Rack.SoftwareVersion; }
            set { }
        }

        public string Image
        {
            get { if (Rack == null) return null; return Rack.Image; }
            set { }
        }

        #endregion

        #region IProductCommercialStatus

        public bool Obsolete
        {
            // False when no rack is set, as NotSold is.
            get { return Rack != null && Rack.Obsolete; }
            set { }
        }

        #endregion

        #region IProductPrice

        public double Price
        {
            get { if (Rack == null) return 0; return Rack.Price; }
            set { }
        }

        public double NetPrice
        {
            get { if (Rack == null) return 0; return Rack.NetPrice; }
            set { }
        }

        [System.Xml.Serialization.XmlIgnore]
        public IDiscountGroup DiscountGroup
        {
            get { if (Rack == null) return null; return Rack.DiscountGroup; }
            set { }
        }

        public string ReplacedWith
        {
            // Returns an empty string, not null, when no rack is set.
            get { if (Rack == null) return string.Empty; return Rack.ReplacedWith; }
            set { }
        }

        /// <summary>
        /// Stored on the package itself and not forwarded to Rack.
        /// </summary>
        public IProduct ReplacementProduct { get; set; }

        #endregion

        #region IProductAssociation

        [System.Xml.Serialization.XmlIgnore]
        public IProductList AccessoryList
        {
            get { if (Rack == null) return null; return Rack.AccessoryList; }
            set { }
        }

        #endregion

        #region IProductAssociation

        [System.Xml.Serialization.XmlIgnore]
        public IProductList OptionList
        {
            get { if (Rack == null) return null; return Rack.OptionList; }
            set { }
        }

        #endregion

        #region IProductCommercialStatus

        [System.Xml.Serialization.XmlIgnore]
        public bool NotSold
        {
            get { return Rack != null && Rack.NotSold; }
            set { }
        }

        #endregion

        #region IProductDetails

        public string DatasheetFileName
        {
            get { if (Rack == null) return null; return Rack.DatasheetFileName; }
            set { }
        }

        public int DatasheetPageNumber
        {
            get { if (Rack == null) return 0; return Rack.DatasheetPageNumber; }
            set { }
        }

        #endregion


        /// <summary>
        /// The argument must be an IMXXModule or the cast throws.
        /// </summary>
        public bool CheckPowerSupply(IModule powersupply)
        {
            var powerSupply = (IMXXModule)powersupply;
            // True when the supply's 3.3 V and 24 V ratings each reach at least the rack's total
            // draw, and equal values pass. For example, a 3.3 V rating of 250 against a draw of
            // 250 passes, while 240 fails. The external 24 V sensor total is not checked.
            return !(powerSupply.MaxCurrent_3_3V < PowerConsumption3V3) && !(powerSupply.MaxCurrent_24V < PowerConsumption24V);
        }
    }
}
