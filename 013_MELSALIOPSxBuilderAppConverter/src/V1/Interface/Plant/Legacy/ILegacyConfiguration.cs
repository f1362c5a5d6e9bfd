/*
 * Root of a legacy configuration: a type string, buses, network buses and a flag for already
 * edited accessories.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    public interface ILegacyConfiguration : IDataModel
    {
        string Type { get; set; }
        List<IConfBus> Bus { get; set; }
        IConfListNetworkBus NetworkBus { get; set; }
        bool IsAccessoriesAlreadyEdited { get; set; }
    }
}
