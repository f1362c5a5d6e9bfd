using ProductInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// A category group for drops, adding rack selection rules: free slots kept per rack, extension
    /// rack use and a minimum drop number.
    /// </summary>
    public interface IDropCategoryGroupConfiguration
        : ICategoryGroupConfiguration
        , ProductInterface.IScopedObject
    {
        #region Properties

        /// <summary>
        /// The space to keep free on all the rack in the control unit.
        /// </summary>
        int GlobalEmptySlotCount { get; set; }

        /// <summary>
        /// Retrieves or Defines the NoExtendedRack flag indicating if the extension rack should be used or not.
        /// </summary>
        bool NoExtendedRack { get; set; }

        /// <summary>
        /// Retrieves or Defines the minumum drop number used to filter the available PAC racks. 
        /// </summary>
        int MinimumDropNumber { get; set; }

        /// <summary>
        /// Retrieves or Defines the selected first rack among the available ones.
        /// </summary>
        string SelectedFirstRack { get; set; }

        /// <summary>
        /// Retrieves or Defines the selected extension rack among the available ones.
        /// </summary>
        string SelectedExtendedRack { get; set; }

        #endregion
    }
}
