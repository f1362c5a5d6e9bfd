using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent a rack used in the plant.
    /// </summary>
    public interface IRackPackage : IModuleContainer, IModulePoolContainer, IUniqueElement, IProduct, IDynamicPropertyList, IProductCommercialStatus, IProductDetails, IProductVersion, IProductEdition, IProductAssociation, IProductPrice, IRubbishProduct
    {
        /// <summary>
        /// Represent the data of the rack 
        /// ( size , power consumption , processor power consumption , slot list)
        /// </summary>
        IRack Rack { get; }

        /// <summary>
        /// Note this is not a duplication in the IModuleContainer
        /// ListPackage a template of a given Module+Option+Accessory
        /// </summary>
        List<ISlot> SlotList { get; set; }

        /// <summary>
        /// This field refers to the status of the rack depending on the space left.
        /// </summary>
        RackStatus FillStatus { get; }


        /// <summary>
        /// The rack size (in number of slots).
        /// </summary>
        int Size { get;}


        /// <summary>
        /// The rack free size (in number of slots).
        /// </summary>
        int FreeSlots { get; }

        /// <summary>
        /// Reserved slots.
        /// </summary>
        int ReservedSlots { get; set; }
        /// <summary>
        /// The power consumption in 3.3v.
        /// </summary>
        int PowerConsumption3V3 { get; }

        /// <summary>
        /// The power consumption in 24.V
        /// </summary>
        int PowerConsumption24V { get; }

        /// <summary>
        /// The external power consumption in 24.V
        /// </summary>
        int PowerConsumption24VExternal { get; }


        /// <summary>
        /// Check is there is enough power available to add a module.
        /// </summary>
        /// <param name="powersupply">The module to check.</param>
        bool CheckPowerSupply(IModule powersupply);
    }

    /// <summary>
    /// Rack fill state derived from its used and free slots.
    /// </summary>
    public enum RackStatus
    {
        Empty = 0,
        Filled = 1,
        TooManyModules = 2,
        NotCompletelyFilled = 3
    }
}
