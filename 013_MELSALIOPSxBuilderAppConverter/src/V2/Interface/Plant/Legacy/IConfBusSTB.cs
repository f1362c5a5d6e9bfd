/*
 * A legacy bus that holds islands; AddIsland takes one island and returns an int.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfBusSTB
  {
    List<IConfIsland> Island { get; set; }

    int AddIsland(IConfIsland island);
  }
}
