/*
 * A flat record for one accessory line: its reference, type, description, quantity and whether it
 * may be erased.
 */
namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    public interface IConfAccessory
    {
        string Ref { get; set; }
        string Type { get; set; }
        string Description { get; set; }
        int Quantity { get; set; }
        bool CanBeErased { get; set; }
    }
}
