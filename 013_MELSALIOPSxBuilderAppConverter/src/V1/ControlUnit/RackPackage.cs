/*
 * Models one rack inside a control unit. Setting Reference looks the rack up in the catalog and
 * rebuilds one slot per rack position; most IRack properties then read through to that rack. Slot
 * capacity and current draw are computed on every read from the module packages of
 * AssociatedModulePool, so FillStatus, FreeSlots and the power figures follow later changes to the
 * pool without any refresh call. The constructor creates the pool, the package lists and the slot
 * list first, because the Reference setter clears SlotList and the computations read the pool's
 * package list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;




namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    public class RackPackage : ScopedObjectBase, IRackPackage
    {
        private int _Id;
        private IRack _Rack;
        private List<ISlot> _SlotList;
        private string _Reference = null;
        private IModulePool _AssociatedModulePool;
        private List<IModulePackage> _ModulePackageList;
        private List<IAccessoryPackage> _AccessoryPackageListDataModel;
        private int _ReservedSlots;
        /// <summary>
        /// Held here rather than read from Rack, unlike the other IRack members below.
        /// </summary>
        private IProduct _ReplacementProduct;

        public RackPackage()
        {
            Rack = null;
            // A fresh ModulePoolDataModel has no packages, so FillStatus starts as
            // NotCompletelyFilled (Size is 0 while Rack is null) and the power figures are zero.
            AssociatedModulePool = new ModulePoolDataModel();
            ModulePackageList = new List<IModulePackage>();
            AccessoryPackageListDataModel = new List<IAccessoryPackage>();
            SlotList = new List<ISlot>();
        }



        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Gets the rack
        /// </summary>
        public IRack Rack
        {
            get { return _Rack; }
            // Only the Reference setter assigns the rack after construction.
            private set { _Rack = value; }
        }


        /// <inheritdoc cref="IRackPackage.SlotList"/>
        public List<ISlot> SlotList
        {
            get
            {
                return _SlotList;
            }
            set
            {
                _SlotList = value;
            }
        }

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        public string Reference
        {
            get
            {
                return _Reference;
            }

            set
            {
                // Stored before the lookup, so Reference returns the given text even when the
                // lookup yields no rack.
                _Reference = value;

                // Null or empty text keeps the previous Rack and slots.
                if (string.IsNullOrEmpty(value)) return;

                // A failed lookup sets Rack to null and returns before SlotList is cleared, so
                // Size drops to 0 while the old slots remain.
                Rack = CatalogHelper.GetProductFromReference<IRack>(value, "PACCatalog", true);

                if (Rack == null) return;

                SlotList.Clear();

                if (Rack != null && Rack.SlotNumber > 0)
                {
                    // Positions run from 0 to SlotNumber - 1; a SlotNumber of 0 or less leaves
                    // SlotList empty.
                    for (int i = 0; i < Rack.SlotNumber; i++)
                    {
                        // Every slot supports BusX. Ethernet is supported only on an Ethernet
                        // rack, and only where the position's decimal text (such as "3" for
                        // position 3) is not found in BusXOnlySlots; a null BusXOnlySlots allows
                        // Ethernet in all slots.
                        ISlot Slot = new Slot()
                        {
                            SupportsEthernet = Rack.IsEthernetRack && (Rack.BusXOnlySlots == null || !Rack.BusXOnlySlots.Contains((i).ToString())),
                            SupportsBusX = true,
                            Position = i,
                        };
                        // Slots are appended to SlotList, which was cleared for the new rack.
                        SlotList.Add(Slot);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the associated l/o pool.
        /// </summary>
        /// <value>
        /// The associated l/o pool.
        /// </value>
        public IModulePool AssociatedModulePool
        {
            get { return _AssociatedModulePool; }
            set { _AssociatedModulePool = value; }
        }

        public List<IModulePackage> ModulePackageList
        {
            get { return _ModulePackageList; }
            set { _ModulePackageList = value; }
        }

        /// <summary>
        /// Gets or sets the accessory package list.
        /// </summary>
        /// <value>
        /// The accessory package list.
        /// </value>
        public List<IAccessoryPackage> AccessoryPackageListDataModel
        {
            get { return _AccessoryPackageListDataModel; }
            set { _AccessoryPackageListDataModel = value; }
        }

        /* -------------------------------- */
        /*              Methods             */
        /* -------------------------------- */


        /// <inheritdoc cref="IRackPackage.FillStatus" />
        public RackStatus FillStatus
        {
            get
            {
                // With no rack, Size is 0 and the status is NotCompletelyFilled whatever the pool
                // holds.
                if (this.Size == 0) return RackStatus.NotCompletelyFilled;


                int poolSize = GetModulePoolNumberOfSlots();

                // Worked case for an 8-slot rack: a pool needing 8 slots gives Filled, 10 gives
                // TooManyModules, 0 gives Empty and 5 gives NotCompletelyFilled.
                if (poolSize - this.Size == 0) return RackStatus.Filled;
                else if (poolSize - this.Size > 0) return RackStatus.TooManyModules;
                else return ((poolSize == 0) ? RackStatus.Empty : RackStatus.NotCompletelyFilled);
            }
        }

        /// <inheritdoc cref="IRackPackage.FreeSlots" />
        public int FreeSlots
        {
            get
            {
                // Negative when the pool needs more slots than the rack has; for example, 8 slots
                // and a pool needing 10 give -2.
                return this.Size - GetModulePoolNumberOfSlots();
            }
        }

        public int ReservedSlots
        {
            get { return _ReservedSlots; }
            set { _ReservedSlots = value; }
        }

        /// <inheritdoc cref="IContainer.Size" />
        public int Size
        {
            get
            {
                // Zero while no rack is resolved, which FillStatus and FreeSlots rely on.
                return this.Rack != null ? this.Rack.SlotNumber : 0;
            }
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

        /// <inheritdoc cref="IModulePoolContainer.PowerConsumption24VExternal" />
        public int PowerConsumption24VExternal
        {
            get
            {
                return GetPowerConsumption24VExternal();
            }
        }

        private int GetModulePoolNumberOfSlots()
        {
            // Each package counts its module's SlotNumber times Quantity; with the default pool,
            // reading ModulePackageList first merges any pending deserialized packages.
            int numberOfSlots = this.AssociatedModulePool.ModulePackageList.Sum(module => module.Module.SlotNumber * module.Quantity);
            // One slot is deducted when any package holds a POWER_SUPPLY_MODULE, however many such
            // packages or units exist. For example, packages of 1 slot times 3 and a 2-slot power
            // supply times 1 give 3 + 2 - 1 = 4.
            bool hasPowerSupply = this.AssociatedModulePool.ModulePackageList.Any(m => m.Module.Type == "POWER_SUPPLY_MODULE");

            return numberOfSlots - (hasPowerSupply ? 1 : 0);
        }


        private int GetPowerConsumption3V3()
        {
            // Every pool module must implement IMXXModule or the cast throws. The total is each
            // module's 3.3 V current times its quantity plus the rack's own, e.g. 100 times 2 plus
            // 30 times 1 plus rack 20 gives 250.
            int modulesConsumption = this.AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxCurrent_3_3V * module.Quantity);
            int rackConsumption = (this.Rack != null ? this.Rack.MaxCurrent_3_3V : 0);

            return modulesConsumption + rackConsumption;
        }

        private int GetPowerConsumption24V()
        {
            // Same rule as the 3.3 V sum, using the 24 V current of the modules and the rack.
            int modulesConsumption = this.AssociatedModulePool.ModulePackageList.Sum(module => ((IMXXModule)module.Module).MaxCurrent_24V * module.Quantity);
            int rackConsumption = (this.Rack != null ? this.Rack.MaxCurrent_24V : 0);

            return modulesConsumption + rackConsumption;
        }

        private int GetPowerConsumption24VExternal()
        {
            IEnumerable<IModulePackage> modules = this.AssociatedModulePool.ModulePackageList;

            // Counts only the modules' sensor current times quantity; the rack adds nothing here.
            int powerSupply24VSensors = modules.Sum(module => ((IMXXModule)module.Module).MaxSensorCurrent_24V * module.Quantity);

            return powerSupply24VSensors;
        }
        #region IRack methods

        /// <inheritdoc cref="IRack.Label" />
        public string Label
        {
            // These forwarding properties return null, 0 or false while no rack is resolved, and
            // their setters ignore the value, so IRack data can only change through Reference.
            get { return this.Rack != null ? this.Rack.Label : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.CategoryGroup" />
        public string CategoryGroup
        {
            get { return this.Rack != null ? this.Rack.CategoryGroup : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.Category" />
        public string Category
        {
            get { return this.Rack != null ? this.Rack.Category : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.RuggedizedReference" />
        public string RuggedizedReference
        {
            get { return this.Rack != null ? this.Rack.RuggedizedReference : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.Family" />
        public string Family
        {
            get { return this.Rack != null ? this.Rack.Family : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.Type" />
        public string Type
        {
            get { return this.Rack != null ? this.Rack.Type : null; }
            set { }
        }


        /// <inheritdoc cref="IRack.LongDescription" />
        public string LongDescription
        {
            get { return this.Rack != null ? this.Rack.LongDescription : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.ShortDescription" />
        public string ShortDescription
        {
            get { return this.Rack != null ? this.Rack.ShortDescription : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.PowerConsumption" />
        public int PowerConsumption
        {
            get { return this.Rack != null ? this.Rack.PowerConsumption : 0; }
            set { }
        }

        /// <inheritdoc cref="IRack.HardwareVersion" />
        public string HardwareVersion
        {
            get { return this.Rack != null ? this.Rack.HardwareVersion : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.SoftwareVersion" />
        public string SoftwareVersion
        {
            get { return this.Rack != null ? this.Rack.SoftwareVersion : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.Image" />
        public string Image
        {
            get { return this.Rack != null ? this.Rack.Image : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.Obsolete" />
        public bool Obsolete
        {
            get { return this.Rack != null && this.Rack.Obsolete; }
            set { }
        }

        /// <inheritdoc cref="IRack.Price" />
        public double Price
        {
            get { return this.Rack != null ? this.Rack.Price : 0; }
            set { }
        }

        /// <inheritdoc cref="IRack.ReplacedWith" />
        public string ReplacedWith
        {
            // Falls back to an empty string rather than null when no rack is resolved.
            get { return this.Rack != null ? this.Rack.ReplacedWith : string.Empty; }
            set { }
        }

        /// <inheritdoc cref="IRack.ReplacementProduct" />
        public IProduct ReplacementProduct
        {
            get { return _ReplacementProduct; }
            set { _ReplacementProduct = value; }
        }

        /// <inheritdoc cref="IRack.DatasheetFileName" />
        public string DatasheetFileName
        {
            get { return this.Rack != null ? this.Rack.DatasheetFileName : null; }
            set { }
        }

        /// <inheritdoc cref="IRack.DatasheetPageNumber" />
        public int DatasheetPageNumber
        {
            get { return this.Rack != null ? this.Rack.DatasheetPageNumber : 0; }
            set { }
        }

        /// <inheritdoc cref="IRack.AvailableAccessories" />
        public IEnumerable<IAccessory> AvailableAccessories
        {
            // Has no setter and yields null without a rack, so callers enumerating it need a rack
            // first.
            get { return this.Rack != null ? this.Rack.AvailableAccessories : null; }
        }

        /// <inheritdoc cref="IRack.AvailableAccessoriesQuery" />
        public string AvailableAccessoriesQuery
        {
            get { return this.Rack != null ? this.Rack.AvailableAccessoriesQuery : null; }
            set { }
        }

        public bool CheckPowerSupply(IModule powersupply)
        {
            // The cast throws if the module does not implement IMXXModule.
            IMXXModule Ps = (IMXXModule)powersupply;

            // True only when the supply covers both the 3.3 V and 24 V totals, which already
            // include the rack's own draw; equality passes, and the external sensor current is not
            // checked. For example, a supply of 250 and 400 against totals of 250 and 300 returns
            // true.
            return (Ps.MaxCurrent_3_3V >= this.PowerConsumption3V3) && (Ps.MaxCurrent_24V >= PowerConsumption24V);

        }
        #endregion IRack methods

    }
}
