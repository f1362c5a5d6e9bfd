/*
 * A legacy bus record with a list of drops; its Num and HeadPos are strings, not ints.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfBusMxx
  {
    List<IConfDrop> Drop { get; set; }
    string Type { get; set; }
    string Name { get; set; }
    string Num { get; set; }
    string HeadPos { get; set; }
  }
}
