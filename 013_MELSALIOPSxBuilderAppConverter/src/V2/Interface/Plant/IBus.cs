/*
 * A bus with dynamic properties that holds a settable list of islands.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IBus : IDynamicPropertyList
  {
    List<IIsland> IslandListDataModel { get; set; }
  }
}
