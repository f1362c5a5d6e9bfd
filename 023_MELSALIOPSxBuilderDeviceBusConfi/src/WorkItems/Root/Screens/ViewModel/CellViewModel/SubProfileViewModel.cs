using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel.CellViewModel
{
    /// <summary>
    ///     View model of a product type with its count inside a profile.
    /// </summary>
    public class SubProfileViewModel : GenericViewModel<object>
    {
        /// <summary>
        /// The label of the product type.
        /// </summary>
        public string ProductTypeLabel { get; set; }

        /// <summary>
        /// The amount of product.
        /// </summary>
        public int Count { get; set; }
    }
}
