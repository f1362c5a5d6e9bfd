/*
 * An area built from islands, with a unique id and a settable island list.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IDistributedArea : IArea, IUniqueElement
  {
    List<IIsland> IslandList { get; set; }
  }
}
