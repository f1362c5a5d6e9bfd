/*
 * A legacy rack that merges both rack shapes, Device from V2 and Module from V3, with Num, Size
 * and an accessories flag.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfRack : IConfRackV2, IConfRackV3, IItemWithConfAccessory
  {
    string Num { get; set; }
    string Size { get; set; }

    bool AccessoriesSpecified { get; }
  }
}
