/*
 * Exposes the container's FDTVersion through IUnityFdtVersionInstance. Major, Minor, Release and
 * Build pass the base values through unchanged, and Dispose does nothing.
 */
using System;
using OEMFDTContainer.Runtime;
using Zallanex.Electric.Unity.Properties;

namespace Zallanex.Electric.Unity
{
    ///<summary>
    /// Implementation of IUnityFdtVersionInstance.
    ///
    /// OEMFDTContainer.Runtime.FDTVersion wrapper
    ///</summary>
    internal class UnityFdtVersionInstance : FDTVersion, IUnityFdtVersionInstance
    {
        #region Methods
        #region  IUnityFdtVersionWrapper Membres

        /// <summary>
        /// Forwards to the empty public Dispose; no resources are held.
        /// </summary>
        void IUnityFdtVersionWrapper.Dispose()
        {
            Dispose();
        }
        #endregion

        #region IUnityFdtVersionWrapper properties

        int IUnityFdtVersionWrapper.Major
        {
            get { return base.Major; }
        }

        int IUnityFdtVersionWrapper.Minor
        {
            get { return base.Minor; }
        }

        int IUnityFdtVersionWrapper.Release
        {
            get { return base.Release; }
        }

        int IUnityFdtVersionWrapper.Build
        {
            get { return base.Build; }
        }
        #endregion

        #region IDisposable Membres

        public virtual void Dispose()
        {
        }
        #endregion
        #endregion Methods
    }
}
