/*
 * Each configuration call addresses hardware by bus, drop, rack and slot numbers and reports back
 * through an IOperationResult.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    /// <summary>
    /// Describes the system configuration methods offered by Unity drivers
    /// </summary>
    public interface IUnityDrv_ConfigurationMethods
    {
        /// <summary>
        /// When topologicalNumber is omitted it is 0.
        /// </summary>
        IOperationResult ReplaceRack(string rackReference, int topologicalNumber = 0);

        IOperationResult AddRack(string reference, int bus, int drop, int rack = 0);

        IOperationResult AddDrop(int bus, int drop = 0);

        /// <summary>
        /// When slot is omitted it is 0, as rack is in AddRack and drop is in AddDrop.
        /// </summary>
        IOperationResult AddModule(string reference, int bus, int drop, int rack, int slot = 0);

        IOperationResult RemoveDevice(int bus, int drop, int rack, int slot);
    }
}
