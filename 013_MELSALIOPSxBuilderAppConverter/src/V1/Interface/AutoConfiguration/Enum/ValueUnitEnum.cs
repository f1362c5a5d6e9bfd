/*
 * Lists the units a configured value can carry. The DefaultValue attribute names None, yet an
 * unset field of this type still holds 0, which is Percentage.
 */
using System.ComponentModel;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Enum
{
  [DefaultValue(ValueUnitEnum.None)]
  public enum ValueUnitEnum
  {
    Percentage = 0,
    Rack = 1,
    Slot = 2,
    Module = 3,
    Device = 4,
    Channel = 5,
    Length = 6,
    mm = 7,
    kW = 8,
    KW = 9,
    A = 10,
    mA = 11,
    V = 12,
    W = 13,
    None = 14
  }
}
