/*
 * An area with a unique id that holds a settable list of drops.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IDropArea : IArea, IUniqueElement
  {
    List<IDrop> DropList { get; set; }
  }
}
