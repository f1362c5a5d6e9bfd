/*
 * A rack shape that lists its modules under the name Device.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfRackV2 : IItemWithConfAccessory
  {
    List<IConfModule> Device { get; set; }
  }
}
