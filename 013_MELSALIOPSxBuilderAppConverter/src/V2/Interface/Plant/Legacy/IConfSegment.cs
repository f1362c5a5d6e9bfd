/*
 * A legacy segment with an integer index, module entries, a length, NbAuxPowerSupply and
 * accessories.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfSegment
  {
    int Index { get; set; }
    List<IConfSTBModule> Module { get; set; }
    float Length { get; set; }
    int NbAuxPowerSupply { get; set; }
    List<IConfAccessory> Accessories { get; set; }
  }
}
