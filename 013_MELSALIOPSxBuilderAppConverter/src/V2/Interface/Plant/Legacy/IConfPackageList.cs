/*
 * Holds the settable list of legacy device packages.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfPackageList
  {
    List<IConfPackage> DeviceList { get; set; }
  }
}
