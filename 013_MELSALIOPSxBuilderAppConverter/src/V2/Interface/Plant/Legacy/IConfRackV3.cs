/*
 * A rack shape that lists its modules under the name Module.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfRackV3 : IItemWithConfAccessory
  {
    List<IConfModule> Module { get; set; }
  }
}
