/*
 * Wraps the settable list of legacy network buses.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfListNetworkBus
  {
    List<IConfNetworkBus> BusList { get; set; }
  }
}
