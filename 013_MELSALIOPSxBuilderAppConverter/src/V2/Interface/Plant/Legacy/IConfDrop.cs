/*
 * A legacy drop with an area name, racks, product entries, a string type and number, and a
 * UseRuggedizedHardware flag.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfDrop : ILocalizedItem
  {
    List<IConfRack> Rack { get; set; }
    List<IItemWithConfAccessory> ProductList { get; set; }
    string Type { get; set; }
    string Num { get; set; }
    bool UseRuggedizedHardware { get; set; }
  }
}
