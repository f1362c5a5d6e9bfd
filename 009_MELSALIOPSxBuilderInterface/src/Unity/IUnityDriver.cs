/*
 * A driver contract for frame visibility, project analysis and export, hardware catalog import,
 * compatible CPU and rack lists, and product lookup by reference. It also inherits status,
 * installation details, configuration editing and disposal.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface;

namespace MELSALIO.PSxBuilder.Interface.Unity
{
    public interface IUnityDriver : IBasicMethods, IFileProcessingOld, IUIPiloting, IComponentManagement, IUnityDrv_ConfigurationMethods, IUnityStatus, IUnityInstallationDetails, System.IDisposable
    {
        /// <summary>
        /// Frame visibility and the project operations report through IOperationResult, while
        /// ImportHardwareCatalog returns only a bool.
        /// </summary>
        IOperationResult ChangeUnityFrameVisibility(bool showFrame);

        IOperationResult AnalyzeProject();
        IOperationResult ExportProject(string filepath);

        bool ImportHardwareCatalog();

        /// <summary>
        /// CPUs are exposed as IMXXModule, so each one carries its allowed racks and current
        /// limits.
        /// </summary>
        IEnumerable<IMXXModule> CompatibleCpuList { get; }
        IEnumerable<IRack> CompatibleRackList { get; }

        IUnityProduct GetUnityProduct(string reference);

        /// <summary>
        /// The product that Unity Pro names by this reference (the configuration builder's merge of the exported
        /// project).
        /// </summary>
        IUnityProduct GetProductFromUnityReference(string reference);
    }
    /// <summary>
    /// Editing operations addressed by bus, drop, rack and slot, and shared with IPServerDriver.
    /// Optional arguments default to 0, and the compiler takes those defaults from the interface at
    /// the call site, not from the implementing class.
    /// </summary>
    public interface IUnityDrv_ConfigurationMethods
    {
        IOperationResult ReplaceRack(string rackReference, int topologicalNumber = 0);

        IOperationResult AddRack(string reference, int bus, int drop, int rack = 0);

        IOperationResult AddDrop(int bus, int drop = 0);

        IOperationResult AddModule(string reference, int bus, int drop, int rack, int slot = 0);

        IOperationResult RemoveDevice(int bus, int drop, int rack, int slot);
    }
}
