using System;
using System.Reflection;
using System.Runtime.InteropServices;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;


namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// COM identity: the GUID and ProgId are what registered clients bind to, so changing them
    /// breaks existing callers.
    /// </summary>
    [Guid("C1295EB9-BE7D-488e-BF8E-7645A123E18E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Zallanex.Unity.FdtContainerWrapper")]
    [ComVisible(true)]
    public class UnityFdtContainerWrapper : IUnityFdtContainerWrapper, IDisposable
    {
        void IUnityFdtContainerWrapper.Dispose()
        {
            this.Dispose();
        }

        /// <summary>
        /// Collects, then waits for finalizers so COM objects released by finalizers are freed
        /// before the call returns.
        /// </summary>
        void IUnityFdtContainerWrapper.ForceGarbageCollection()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #region IUnityFdtContainerWrapper Members

        ///<summary>
        ///Gets the instance's runtime frame dll path.
        ///</summary>
        string IUnityFdtContainerWrapper.RuntimeFramePath
        {
            // Reports the location of the assembly that defines IRuntimeFrame, not of this
            // wrapper.
            get
            {
                Assembly runtimeFrameAssembly = Assembly.GetAssembly(typeof(IRuntimeFrame));
                return runtimeFrameAssembly.Location;
            }
        }

        ///<summary>
        ///Gets the version of the RuntimeFrame dll.
        ///</summary>
        string IUnityFdtContainerWrapper.RuntimeFrameVersion
        {
            get
            {
                Assembly runtimeFrameAssembly = Assembly.GetAssembly(typeof(IRuntimeFrame));
                Version runtimeFrameVersion = runtimeFrameAssembly.GetName().Version;
                return runtimeFrameVersion.ToString();
            }
        }
        
        ///<summary>
        /// Creates the instance of a UnityRuntimeFrame.
        ///</summary>
        ///<param name="xmlConfigurationPath">Absolute path of the RuntimeFrame configuration file. If the input parameter is null, then the default directory where lives the executable will be used.</param>
        ///<returns></returns>
        IUnityRuntimeFrameWrapper IUnityFdtContainerWrapper.CreateUnityRuntimeFrameInstance(string xmlConfigurationPath, string strDtmSchemaPath)
        {
            return new UnityRuntimeFrameInstance(xmlConfigurationPath, strDtmSchemaPath);
        }

        ///<summary>
        /// Creates the instance of a UnityUserInformation.
        ///</summary>
        ///<returns></returns>
        IUnityUserInformationWrapper IUnityFdtContainerWrapper.CreateUnityUserInformationInstance()
        {
            return new UnityUserInformationInstance();
        }
        
        ///<summary>
        /// Creates the instance of a UnityFdtVersion.
        ///</summary>
        ///<returns></returns>
        IUnityFdtVersionWrapper IUnityFdtContainerWrapper.CreateUnityFdtVersionInstance()
        {
            return new UnityFdtVersionInstance();
        }

        IUnitytLogEventListenerInterface IUnityFdtContainerWrapper.CreateUnitytLogEventListenerInterface(IUnityLogEventListenerWrapper unitylogeventlistenerobject)
        {
            return new UnitytLogEventListenerInterface(unitylogeventlistenerobject);
        }

        IUnityEnvironmentInterface IUnityFdtContainerWrapper.CreateCustomizeDtmCatalogUnityEnvironmentInterface(IUnityEnvironmentWrapper unityEnvironment, string strDtmcatalogFullName)
        {
            return new UnityEnvironmentInterface(unityEnvironment,strDtmcatalogFullName);
        }     
        #endregion

        /// <summary>
        /// Disposing holds no resources of its own; it only forces a garbage collection.
        /// </summary>
        public virtual void Dispose()
        {
            ((IUnityFdtContainerWrapper)this).ForceGarbageCollection();
        }
    }
}
