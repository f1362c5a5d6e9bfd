/*
 * Adapts an environment wrapper supplied from outside to the container's IEnvironment interface.
 * The only member that returns an object is Database. It gives the catalog adapter that the
 * two-argument constructor builds; with the one-argument constructor, Database returns null.
 * CallbackInterceptor, EnvironmentCommChannels, EnvironmentGui and MultiUserEnvironment always
 * return null. Dispose releases the COM reference to the wrapper, then disposes the adapter.
 */
using System;

using System.Runtime.InteropServices;
using OEMFDTContainer.Runtime.Callbacks;
using Zallanex.Electric.Unity.Properties;

namespace Zallanex.Electric.Unity
{
    ///<summary>
    /// Imlementation of UnityEnvironment.
    ///</summary>
    public class UnityEnvironmentInterface : IUnityEnvironmentInterface, IEnvironment
    {
        #region Attributes
        #region Members
        /// <summary>
        /// Mighty environment received from the outside.
        /// </summary>
        public IUnityEnvironmentWrapper m_unityEnvironment;
    
        /// <summary>
        /// Some DB for storing and loading the catalog
        /// </summary>
        UnityCatalogSimpleDBAdapter m_dbCatalogAdapter = null;
        #endregion Members
        #endregion Attributes

        #region Constructors

        ///<summary>
        /// Creation constructor.
        ///</summary>
        ///<param name="unityenvironment">The environment which has been received from the outside.</param>
        public UnityEnvironmentInterface(IUnityEnvironmentWrapper unityenvironment)
        {
            if (unityenvironment == null)
            {
                throw new System.ArgumentNullException(string.Format(Resources.Err_Param_Null,
                        "IUnityEnvironmentWrapper unityenvironment",
                        "UnityEnvironmentInterface constructor"));
            }

            m_unityEnvironment = unityenvironment;
            if (m_unityEnvironment == null)
            {
                throw new System.ApplicationException(string.Format(Resources.Err_Invalid_Param, "IUnityEnvironment unityenvironment "));
            }
        }

        ///<summary>
        /// Creation constructor.
        ///</summary>
        ///<param name="unityenvironment">The environment which has been received from the outside.</param>
        ///<param name="fullDtmcatalogFileName">The file for storing xml dtmcatalog.</param>
        public UnityEnvironmentInterface(IUnityEnvironmentWrapper unityenvironment, string fullDtmcatalogFileName)
        {
            if (unityenvironment == null)
            {
                throw new System.ArgumentNullException(string.Format(Resources.Err_Param_Null,
                        "IUnityEnvironment unityenvironment",
                        "UnityEnvironmentInterface ConstructorInfo"));
            }

            // Checked before the adapter is built, because the adapter's constructor derives a
            // directory from this path and creates it.
            if (fullDtmcatalogFileName == null)
            {
                throw new System.ArgumentNullException(string.Format(Resources.Err_Param_Null,
                        "string fullDtmcatalogFileName",
                        "UnityEnvironmentInterface constructor"));
            }

            m_unityEnvironment = unityenvironment;
            if (m_unityEnvironment == null)
            {
                throw new System.ApplicationException(string.Format(Resources.Err_Invalid_Param, "unityenvironment"));
            }

            // Building the adapter creates the catalog file's directory if it is missing; the file
            // itself is first written by Save.
            m_dbCatalogAdapter = new UnityCatalogSimpleDBAdapter(fullDtmcatalogFileName);
        }

        #endregion Constructors

        #region Methods

        #region IUnityEnvironmentInterface Membres
        /// <summary>
        /// The interface Dispose and the public Dispose run the same cleanup, so either entry point
        /// releases both references.
        /// </summary>
        void IUnityEnvironmentInterface.Dispose()
        {
            Dispose();
        }
        #endregion

        #region ICallbackInterceptor Membres

        IDTMCallbackInterceptor IEnvironment.CallbackInterceptor
        {
            get
            {
                // Obsolete for FDT 1.2
                return null;
            }
        }

        IDBAdapter IEnvironment.Database
        {
            get
            {
                return m_dbCatalogAdapter;
            }
        }

        IEnvironmentCommChannels IEnvironment.EnvironmentCommChannels
        {
            get
            {
                // Not useful for FDT 1.2
                return null;
            }
        }

        IEnvironmentGui IEnvironment.EnvironmentGui
        {
            get
            {
                // Not useful for FDT 1.2
                return null;
            }
        }

        IMultiUserEnvironment IEnvironment.MultiUserEnvironment
        {
            get
            {
                // Not useful for FDT 1.2
                return null;
            }
        }
        #endregion
        #region IDisposable

        public virtual void Dispose()
        {
            // Fields are nulled after release, so a second Dispose skips both branches.
            // Marshal.ReleaseComObject throws ArgumentException if the object is not a COM object.
            if (m_unityEnvironment != null)
            {
                Marshal.ReleaseComObject(m_unityEnvironment);
                m_unityEnvironment = null;
            }

            if(null != m_dbCatalogAdapter)
            {
                // As a class-typed call, this reaches the adapter's public Dispose, not its
                // explicit IDisposable.Dispose that clears the lock flag.
                m_dbCatalogAdapter.Dispose();
                m_dbCatalogAdapter = null;
            }
        }
        #endregion

        #endregion Methods
    }
}
