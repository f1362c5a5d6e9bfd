namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module
{
    /// <summary>
    /// Describes a MXX module
    /// </summary>
    public interface IMXXModule : IModule
    {
        /// <summary>
        /// Get/Set the module version
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// True if the module requires an Ethernet rack
        /// </summary>
        bool RequiresEthernetRack { get; }

        /// <summary>
        /// User selection expect a DSC
        /// </summary>
        bool RequiresPerformanceCra { get; }

        /// <summary>
        /// Get/Set the module has a bus connector extended (CRA Addon)
        /// </summary>
        bool IsPerformanceCra { get; }

        /// <summary>
        /// Allow to implements manually the authorized racks
        /// </summary>
        string[] AllowedRack { get; set; }

        /// <summary>
        /// return the specific racks on which this module can be installed
        /// </summary>
        string[] AllowedRackTypes { get; }

        /// <summary>
        /// Consumption bus X (racks)
        /// </summary>
        int MaxCurrent_3_3V { get; }

        /// <summary>
        /// Consumption Bus X (racks)
        /// </summary>
        int MaxCurrent_24V { get; }

        /// <summary>
        /// MAX current used by sensor
        /// </summary>
        int MaxSensorCurrent_24V { get; }

        /// <summary>
        /// Return type of IO
        /// </summary>
        string IOType { get; }

        /// <summary>
        /// Unity V8 and V10 reference that are used for import and export project
        /// </summary>
        string UnityV8_10Reference { get; }

        /// <summary>
        /// Family name of the module on the Unity side, kept apart from UnityV8_10Reference, which
        /// is the reference used for project import and export.
        /// </summary>
        string UnityFamilyName { get; }
    }
}
