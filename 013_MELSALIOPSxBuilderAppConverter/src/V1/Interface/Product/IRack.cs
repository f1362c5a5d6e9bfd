/*
 * Rack product: version, Ethernet flag and two Supports flags, slot count with BusXOnlySlots as
 * strings, 3.3 V and 24 V current limits in normal and extended forms, and a UnityV8_10Reference.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    public interface IRack : IProduct
    {
        string Version { get; set; }
        bool IsEthernetRack { get; }
        bool SupportsM340 { get; }
        bool SupportsM580 { get; }
        int SlotNumber { get; }
        string[] BusXOnlySlots { get; }
        int MaxCurrent_3_3V { get; }
        int MaxCurrent_24V { get; }
        int MaxCurrentAsExtended_3_3V { get; }
        int MaxCurrentAsExtended_24V { get; }
        string UnityV8_10Reference { get; }
    }
}
