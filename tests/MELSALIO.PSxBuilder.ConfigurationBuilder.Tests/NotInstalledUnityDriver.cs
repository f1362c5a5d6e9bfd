using System.Collections.Generic;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Unity;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Tests
{
    /// <summary>
    /// The Unity Pro driver (part 008, not in this build) as it stands on a machine without Unity Pro: its probe put
    /// it in UNITY_NOT_INSTALLED, and every operation fails.
    /// </summary>
    public sealed class NotInstalledUnityDriver : IUnityDriver
    {
        public int Calls { get; private set; }

        public UNITY_STATE CurrentState { get { return UNITY_STATE.UNITY_NOT_INSTALLED; } }
        public IUnityProjectAnalyzeDetails ProjectAnalyzeState { get { return null; } }
        public bool IsProjectOpened { get { return false; } }
        public bool IsUnityDisplayed { get { return false; } }
        public UNITY_INSTALLATION_STATE UnityInstallationState { get { return UNITY_INSTALLATION_STATE.UNITY_NOT_INSTALLED; } }
        public UNITY_PACKAGE_INSTALLED UnityPackage { get { return UNITY_PACKAGE_INSTALLED.NO_UNITY; } }
        public int UnityMajorVersion { get { return 0; } }
        public int UnityMinorVersion { get { return 0; } }
        public string UnityInstallPath { get { return null; } }
        public IEnumerable<IMXXModule> CompatibleCpuList { get { return new List<IMXXModule>(); } }
        public IEnumerable<IRack> CompatibleRackList { get { return new List<IRack>(); } }

        private IOperationResult Fail()
        {
            this.Calls++;
            return new OperationResult { IsOperationSuccessful = false };
        }

        public IOperationResult New(string fileName = null) { return Fail(); }
        public IOperationResult Open(string fileName = null) { return Fail(); }
        public IOperationResult Convert(string fileName = null) { return Fail(); }
        public IOperationResult Save(string fileName = null) { return Fail(); }
        public IOperationResult Generate(string generationScenario = null) { return Fail(); }
        public IOperationResult Check(string checkScenario = null) { return Fail(); }
        public IOperationResult Close() { return Fail(); }
        public IOperationResult OpenScreen(string editor = null) { return Fail(); }
        public IOperationResult InitComponent(string fileName = null) { return Fail(); }
        public IOperationResult StartComponent() { return Fail(); }
        public IOperationResult StopComponent() { return Fail(); }
        public IOperationResult ExitComponent(bool promptUser = true) { return Fail(); }
        public IOperationResult ReplaceRack(string rackReference, int topologicalNumber = 0) { return Fail(); }
        public IOperationResult AddRack(string reference, int bus, int drop, int rack = 0) { return Fail(); }
        public IOperationResult AddDrop(int bus, int drop = 0) { return Fail(); }
        public IOperationResult AddModule(string reference, int bus, int drop, int rack, int slot = 0) { return Fail(); }
        public IOperationResult RemoveDevice(int bus, int drop, int rack, int slot) { return Fail(); }
        public IOperationResult ChangeUnityFrameVisibility(bool showFrame) { return Fail(); }
        public IOperationResult AnalyzeProject() { return Fail(); }
        public IOperationResult ExportProject(string filepath) { return Fail(); }
        public bool ImportHardwareCatalog() { this.Calls++; return false; }
        public IUnityProduct GetUnityProduct(string reference) { this.Calls++; return null; }
        public IUnityProduct GetProductFromUnityReference(string reference) { this.Calls++; return null; }
    }
}
