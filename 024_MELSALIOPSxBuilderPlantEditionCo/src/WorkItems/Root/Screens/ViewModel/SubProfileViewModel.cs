/*
 * Plain holder pairing a device type label with an integer count; neither property raises change
 * notifications.
 */
namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel
{
    public class SubProfileViewModel : MELSALIO.Common.Utilities.GenericViewModel<object>
    {
        public string DeviceTypeLabel { get; set; }
        public int Count { get; set; }
    }
}
