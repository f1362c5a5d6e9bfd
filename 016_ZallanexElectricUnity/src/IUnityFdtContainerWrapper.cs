/*
 * Declares the COM entry point to the FDT container. It reports the path and version of the
 * assembly that defines IRuntimeFrame, and it creates the other wrapper objects. The environment
 * and log-listener handles it creates are the types that IUnityRuntimeFrameWrapper.Start and
 * GetDtmCatalog accept.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("82E216CD-2BD6-4e4b-BBDB-7731C88884D6")]
    public interface IUnityFdtContainerWrapper
    {
        void Dispose();
        void ForceGarbageCollection();
        string RuntimeFramePath { get; }
        string RuntimeFrameVersion { get; }
        /// <summary>
        /// With a null xmlConfigurationPath, the implementation reads RuntimeFrame.dll.config from
        /// the executable's directory and throws FileNotFoundException if the file is missing.
        /// strDtmSchemaPath is used only when it names an existing directory.
        /// </summary>
        IUnityRuntimeFrameWrapper CreateUnityRuntimeFrameInstance(string xmlConfigurationPath, string strDtmSchemaPath);
        IUnityUserInformationWrapper CreateUnityUserInformationInstance();
        IUnityFdtVersionWrapper CreateUnityFdtVersionInstance();
        IUnitytLogEventListenerInterface CreateUnitytLogEventListenerInterface(IUnityLogEventListenerWrapper unitylogeventlistenerobject);
        IUnityEnvironmentInterface CreateCustomizeDtmCatalogUnityEnvironmentInterface(IUnityEnvironmentWrapper unityEnvironment, string strDtmCatalogFullName);
    }
}
