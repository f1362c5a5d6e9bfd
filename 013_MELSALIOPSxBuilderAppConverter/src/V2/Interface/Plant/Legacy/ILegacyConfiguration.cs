/*
 * The root of a legacy configuration: a type string, the bus list, the network bus list and a flag
 * that records whether accessories were already edited.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface ILegacyConfiguration : IDataModel
  {
    string Type { get; set; }
    List<IConfBus> Bus { get; set; }
    IConfListNetworkBus NetworkBus { get; set; }

    bool IsAccessoriesAlreadyEdited { get; set; }
  }
}
