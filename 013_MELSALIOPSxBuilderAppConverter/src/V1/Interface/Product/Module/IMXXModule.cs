/*
 * Declares a module with version, rack requirements and allowed racks, 3.3 V and 24 V current
 * limits, IO type and Unity names; IControlUnit checks and Raise methods take it.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;

    public interface IMXXModule : IModule
    {
        string Version { get; set; }
        bool RequiresEthernetRack { get; }
        bool RequiresPerformanceCra { get; }
        bool IsPerformanceCra { get; }
        string[] AllowedRack { get; set; }
        string[] AllowedRackTypes { get; }
        int MaxCurrent_3_3V { get; }
        int MaxCurrent_24V { get; }
        int MaxSensorCurrent_24V { get; }
        string IOType { get; }
        string UnityV8_10Reference { get; }
        string UnityFamilyName { get; }
    }
}
