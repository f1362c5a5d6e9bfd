/*
 * A legacy accessory entry whose reference, type, description and quantity are all settable.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfAccessory
  {
    string Ref { get; set; }
    string Type { get; set; }
    string Description { get; set; }
    int Quantity { get; set; }
  }
}
