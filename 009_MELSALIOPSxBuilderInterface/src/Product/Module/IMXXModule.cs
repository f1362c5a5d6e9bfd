/*
 * Module catalog data for placing a module in a rack: version, rack requirements and allowed
 * racks, current limits, I/O type and reference names.
 */
#region Import
using MELSALIO.Common.Interface.Product;
#endregion

namespace MELSALIO.PSxBuilder.Interface.Product.Module
{
    public interface IMXXModule : IModule
    {
        string Version { get; set; }
        bool RequiresEthernetRack { get; }
        bool RequiresPerformanceCra { get; }
        bool IsPerformanceCra { get; }

        /// <summary>
        /// AllowedRack is settable while AllowedRackTypes is get-only, so only the first can be
        /// replaced from outside.
        /// </summary>
        string[] AllowedRack { get;
            set;
        }

        string[] AllowedRackTypes { get; }

        int MaxCurrent_3_3V { get; }
        int MaxCurrent_24V { get; }
        int MaxSensorCurrent_24V { get; }

        string IOType { get; }        

        string UnityV8_10Reference { get; }
        string UnityFamilyName { get; }

    }
}
