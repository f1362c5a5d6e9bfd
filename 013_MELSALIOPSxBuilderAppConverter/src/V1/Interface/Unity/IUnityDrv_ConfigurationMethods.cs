/*
 * Declares rack, drop and module edits addressed by bus, drop, rack and slot numbers, each
 * returning an IOperationResult.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Unity
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

public interface IUnityDrv_ConfigurationMethods
{
    IOperationResult ReplaceRack(string rackReference, int topologicalNumber = 0);

    IOperationResult AddRack(string reference, int bus, int drop, int rack = 0);

    IOperationResult AddDrop(int bus, int drop = 0);

    IOperationResult AddModule(string reference, int bus, int drop, int rack, int slot = 0);

    /// <summary>
    /// RemoveDevice has no default values, so callers must give all four address parts.
    /// </summary>
    IOperationResult RemoveDevice(int bus, int drop, int rack, int slot);

}
}
