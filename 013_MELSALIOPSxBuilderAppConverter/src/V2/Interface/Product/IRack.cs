/*
 * A rack product with a version, support flags, a SlotNumber, the BusXOnlySlots array and
 * MaxCurrent limits for 3.3 V and 24 V in plain and extended use. It also carries a
 * UnityV8_10Reference string.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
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
