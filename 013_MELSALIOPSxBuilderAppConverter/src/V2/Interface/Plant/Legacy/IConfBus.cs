using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
    /// <summary>
    /// Legacy bus of the configuration file, named by Name.
    /// </summary>
    public interface IConfBus
    {
        string Name { get; set; }
    }
}
