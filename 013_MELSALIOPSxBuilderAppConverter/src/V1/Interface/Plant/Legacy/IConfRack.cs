using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    using System.Collections.Generic;

    /// <summary>
    /// The legacy object representing a Rack
    /// </summary>
    public interface IConfRack : IConfRackV2, IConfRackV3
    {
        /// <summary>
        /// Rack number and size as strings from the file.
        /// </summary>
        string Num { get; set; }

        string Size { get; set; }
        bool AccessoriesSpecified { get; }
    }

    /// <summary>
    /// The legacy object representing a Rack
    /// </summary>
    public interface IConfRackV2 : IItemWithConfAccessory
    {
        /// <summary>
        /// Legacy file layout listing modules under Device.
        /// </summary>
        List<IConfModule> Device { get; set; }
    }

    /// <summary>
    /// The legacy object representing a Rack
    /// </summary>
    public interface IConfRackV3 : IItemWithConfAccessory
    {
        /// <summary>
        /// Newer layout listing modules under Module; both lists exist on the same rack.
        /// </summary>
        List<IConfModule> Module { get; set; }
    }
}
