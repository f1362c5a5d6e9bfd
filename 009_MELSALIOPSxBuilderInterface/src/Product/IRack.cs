/*
 * Rack catalog data: slot count, the slots restricted to BusX, Ethernet and
 * SupportsM340/SupportsM580 flags, and current limits.
 */
#region
    using MELSALIO.Common.Interface.Product;
#endregion

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface IRack : IProduct
    {
        string Version { get;
            set;
        }

        bool IsEthernetRack { get; }
        bool SupportsM340 { get; }
        bool SupportsM580 { get; }
        /// <summary>
        /// SlotNumber is get-only here, while IModule.SlotNumber is settable.
        /// </summary>
        int SlotNumber { get; }
        string[] BusXOnlySlots { get; }

        /// <summary>
        /// Four integer current limits, with plain and AsExtended variants for 3_3V and 24V; this
        /// interface sets no unit.
        /// </summary>
        int MaxCurrent_3_3V { get; }
        int MaxCurrent_24V { get; }
        int MaxCurrentAsExtended_3_3V { get; }
        int MaxCurrentAsExtended_24V { get; }

        string UnityV8_10Reference { get; }
    }
}
