/*
 * The base of the legacy entries: a selection flag, position, reference, ruggedized reference,
 * description and accessory list, all settable.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IItemWithConfAccessory
  {
    bool IsSelected { get; set; }
    string Pos { get; set; }
    string Ref { get; set; }
    string RuggedizedReference { get; set; }
    string Description { get; set; }
    List<IConfAccessory> Accessories { get; set; }
  }
}
