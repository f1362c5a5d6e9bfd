using System;
using OEMFDTContainer.Runtime;
using Zallanex.Electric.Unity.Properties;

namespace Zallanex.Electric.Unity
{
    ///<summary>
    /// Implementation of IUnityDtmCatalogObject.
    /// 
    /// A mighty wrapper around OEMFDTCOntainer.Runtime.IDTMCatalog.
    ///</summary>
    internal class UnityDtmCatalogObject : IUnityDtmCatalogObject, IUnityDtmCatalogWrapper
    {
        #region Attributes
        #region Members
        /// <summary>
        /// OEMFDTCOntainer.Runtime.IDTMCatalog instance to wrap.
        /// </summary>
        private IDTMCatalog m_idtmCatalog;
        #endregion Members
        #endregion Attributes

        #region Constructors
        ///<summary>
        /// Creation constructor.
        ///</summary>
        ///<param name="dtmCatalog">amighty object to wrap.</param>
        public UnityDtmCatalogObject(IDTMCatalog dtmCatalog)
        {
            // A null catalog is rejected here, so every later member can dereference m_idtmCatalog
            // without a check until Dispose clears it.
            if (dtmCatalog == null)
            {
                throw new System.ArgumentNullException(string.Format(Resources.Err_Param_Null,
                        "IDTMCatalog dtmCatalog", 
                        "UnityDtmCatalogObject constructor"));
            }

            m_idtmCatalog = dtmCatalog;

            if(m_idtmCatalog == null)
            {
                throw new System.ApplicationException(string.Format(Resources.Err_Invalid_Param, "dtmCatalog"));
            }
 
        }
        #endregion Constructors

        #region Methods
        #region IUnityDtmCatalogObject Members
        ///<summary>
        /// Not a COM method, but a OEMFDTCOntainer.Runtime.IDTMCatalog method.
        ///
        /// Here basically we want to make ouselves listeners of the IDTMCatalogEvents interface
        /// which is in relation with each event OEMFDTCOntainer.Runtime.IDTMCatalog events.
        ///</summary>
        ///<param name="client">A mighty client who wants to be notified of each events triggered by the IDTMCatalog.</param>
        void IUnityDtmCatalogObject.RegisterForDtmCatalogEvents(IUnityDtmCatalogEventsWrapper client)
        {
            if(client == null)
            {
                throw new System.ArgumentNullException(string.Format(Resources.Err_Param_Null, 
                        "IUnityDtmCatalogEvents client", 
                        "IUnityDtmCatalogObject.RegisterForDtmCatalogEvents"));
            }

            try
            {
                // The Events object is read once and all eight handlers are attached to that same
                // instance.
                DTMCatalogEvents dtmCatalogEvents =  m_idtmCatalog.Events;

                // Each handler is bound to the client's method, so the catalog keeps a reference
                // to the client until it is unregistered or the catalog is disposed.
                dtmCatalogEvents.BeforeUpdated += new DTMCatalogBeforeUpdatedEventHandler(client.BeforeUpdated);
                dtmCatalogEvents.Changed += new DTMCatalogChangedEventHandler(client.Changed);
                dtmCatalogEvents.Disposed += new DisposedEventHandler(client.Disposed);
                dtmCatalogEvents.DtmError += new DTMErrorEventHandler(client.DtmError);
                dtmCatalogEvents.FoundDtm += new DTMCatalogFoundDtmEventHandler(client.FoundDtm);
                dtmCatalogEvents.FoundDtmLoaded += new DTMCatalogFoundDtmLoadedEventHandler(client.FoundDtmLoaded);
                dtmCatalogEvents.Progress += new ProgressEventHandler(client.Progress);
                dtmCatalogEvents.Updated += new DTMCatalogUpdatedEventHandler(client.Updated);
            }
            catch(Exception exception)
            {
                // Rethrowing the caught variable resets the exception's stack trace to this line.
                throw exception;
            }
        }

        ///<summary>
        /// Not a COM method, but a OEMFDTCOntainer.Runtime.IDTMCatalog method.
        ///
        /// Here basically we want to stop being listeners of the IDTMCatalogEvents interface
        /// which is in relation with each event OEMFDTCOntainer.Runtime.IDTMCatalog events.
        ///</summary>
        ///<param name="client">A mighty client who no longer wants to be notified of the events triggered by the IDTMCatalog.</param>
        void IUnityDtmCatalogObject.UnregisterFromDtmCatalogEvents(IUnityDtmCatalogEventsWrapper client)
        {
            if(client == null)
            {
                throw new System.ArgumentNullException(string.Format(Resources.Err_Param_Null, 
                        "IUnityDtmCatalogEvents client",
                        "IUnityDtmCatalogObject.UnregisterFromDtmCatalogEvents"));
            }

            // Removal works because delegates that wrap the same method on the same client compare
            // equal, so new delegate instances match the ones that were added.
            DTMCatalogEvents dtmCatalogEvents = m_idtmCatalog.Events;

            // Unregistering a client that was never registered leaves the event lists unchanged
            // and throws nothing.
            dtmCatalogEvents.BeforeUpdated -= new DTMCatalogBeforeUpdatedEventHandler(client.BeforeUpdated);
            dtmCatalogEvents.Changed -= new DTMCatalogChangedEventHandler(client.Changed);
            dtmCatalogEvents.Disposed -= new DisposedEventHandler(client.Disposed);
            dtmCatalogEvents.DtmError -= new DTMErrorEventHandler(client.DtmError);
            dtmCatalogEvents.FoundDtm -= new DTMCatalogFoundDtmEventHandler(client.FoundDtm);
            dtmCatalogEvents.FoundDtmLoaded -= new DTMCatalogFoundDtmLoadedEventHandler(client.FoundDtmLoaded);
            dtmCatalogEvents.Progress -= new ProgressEventHandler(client.Progress);
            dtmCatalogEvents.Updated -= new DTMCatalogUpdatedEventHandler(client.Updated);
        }
        #endregion

        #region IUnityDtmCatalogWrapper methods

        void IUnityDtmCatalogWrapper.Dispose()
        {
            Dispose();
        }

        void IUnityDtmCatalogWrapper.Update()
        {
            // After Dispose these members dereference a null field and throw
            // NullReferenceException.
            m_idtmCatalog.Update();
        }

        void IUnityDtmCatalogWrapper.StopUpdate()
        {
            m_idtmCatalog.StopUpdate();
        }

        void IUnityDtmCatalogWrapper.Save()
        {
            m_idtmCatalog.Save();
        }

        bool IUnityDtmCatalogWrapper.DTMInstallationChanged
        {
            get
            {
                return m_idtmCatalog.DTMInstallationChanged;
            }
        }
        #endregion


        #region IDisposable

        public virtual void Dispose()
        {
            // The null check makes a second Dispose a no-op, and clearing the field keeps the
            // catalog from being disposed twice.
            if(m_idtmCatalog != null)
            {
                m_idtmCatalog.Dispose();
                m_idtmCatalog = null;
            }
        }
        #endregion
        #endregion Methods
    }
}
