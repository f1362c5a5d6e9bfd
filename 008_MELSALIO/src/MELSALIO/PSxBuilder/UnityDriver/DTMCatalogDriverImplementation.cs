using Zallanex.Electric.Unity;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.PSxBuilder.Utilities;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;
using System.IO;
using OEMFDTContainer.Runtime;
using System.Threading;


namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
    /// Keeps the field-device driver catalog current through a COM catalog server; it also serves
    /// as the server's log and catalog-event listener, so it is passed as both listener arguments
    /// in the constructor.
    /// </summary>
    class DTMCatalogDriverImplementation : IDTMCatalogDriver, IUnityLogEventListenerWrapper, IUnityDtmCatalogEventsWrapper, IDisposable
    {
        #region Const
        /// <summary>
        /// These four segments are joined under the common application data folder to give the
        /// catalog file path, so changing any of them moves the file the server reads and saves.
        /// </summary>
        private const string _compagny = "Zallanex Electric";
        private const string _dtmContainer = "Unity Pro";
        private const string _catalogDir = "dtmCatalog";
        private const string _catalogFile = "dtmCatalog.xml";
        #endregion Const

        #region Fields
        /// <summary>
        /// Stays null when construction fails or after Dispose; Update and Save check for null, and
        /// UptoDate relies on IsReady being false in that case.
        /// </summary>
        private UnityFdtCatalogServerLib.UnityFdtCatalogServerObject _fdtContainer = null;
        #endregion Fields

        #region IDTMCatalogDriver Members
        /// <summary>
        /// Return if DTM Catalog is up to date.
        /// </summary>
        public bool IsDTMCatalogUpToDate()
        {
            return UptoDate;
        }

        /// <summary>
        /// Update DTMCatalog
        /// Returns true if it was successfully updated else false.
        /// </summary>
        public bool UpdateDTMCatalog()
        {
            try
            {
                // Update logs its own exceptions and rethrows them, so a timeout or failure
                // inside Update makes this return false.
                Update();
                return true;
            }
            catch
            {
                BuilderEvent builderEvent = new BuilderEvent(ErrorEnum.UNITYERROR_UPDATE_DTMCATALOG_FAILURE, null, null);
                builderEvent.LogEvent();
            }
            return false;
        }
        #endregion IDTMCatalogDriver Members

        #region IDisposable Members
        /// <summary>
        /// Object destructor
        /// </summary>
        public void Dispose()
        {
            IsReady = false;
            if (_fdtContainer != null)
            {
                // The server is disposed first, then the COM reference is released, and the field
                // is cleared so a second Dispose skips this block.
                _fdtContainer.Dispose();                 // Release catalog server
                Marshal.ReleaseComObject(_fdtContainer); // Release UnityFdtCatalogServerObject object.
                _fdtContainer = null;                    // Release _fdtContainer pointer.
                // Forcing a collection and waiting for finalizers makes sure no runtime wrapper
                // still holds the COM server once Dispose returns.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
        }
        #endregion IDisposable Members

        #region Public Members

        /// <summary>
        /// Constructor
        /// </summary>
        public DTMCatalogDriverImplementation()
        {
            // IsReady becomes true only when every step below succeeds; if anything throws, the
            // object stays unusable and only an event is logged.
            IsReady = false;
            try
            {
                // Construct the catalog path accxessible from local user and remote user.
                string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // CommonApplicationData is shared by all users, so local and remote sessions see
                // the same catalog file.
                this.CatalogPath = Path.Combine(dirPath, _compagny, _dtmContainer, _catalogDir, _catalogFile);

                // Get an instance of UnityFdtCatalogServerObject.
                Guid catalogServerClsid = new Guid("DB618151-E2F4-41DA-9CAA-65A4954C8BC4");
                Type catalogServerType = Marshal.GetTypeFromCLSID(catalogServerClsid);

                // Creates the catalog server from its registered class id; this throws if the
                // class is not registered, and the catch below handles it.
                _fdtContainer = (UnityFdtCatalogServerLib.UnityFdtCatalogServerObject)Activator.CreateInstance(catalogServerType);
                // This instance is passed as both listeners, so its Updated callback is what
                // clears IsRunning and ends the wait in Update.
                _fdtContainer.InitializeServer(1033, CatalogPath, Path.Combine(dirPath, _compagny, _dtmContainer, "FDT XML SCHEMAS"), this, this);

                IsReady = true;
            }
            catch
            {
                BuilderEvent builderEvent = new BuilderEvent(ErrorEnum.UNITYERROR_UPDATE_DTMCATALOG_FAILURE, null, null);
                builderEvent.LogEvent();
            }
        }
        #endregion Public Members

        #region Properties
        /// <summary>
        /// Return if this object is ready.
        /// If the DTM Catalog file does not exit, it can not be ready to use.
        /// </summary>
        public bool IsReady { get; private set; }

        /// <summary>
        /// Returns the path of the DTM catalog file.
        /// </summary>
        public string CatalogPath { get; private set; }

        /// <summary>
        /// Returns if Catalog is Up to Date or not.
        /// </summary>
        public bool UptoDate
        {
            get
            {
                // While an update is running, or if construction failed, the catalog is never
                // reported as up to date, and the server is not queried.
                if (!IsReady || IsRunning)
                {
                    return false;
                }
                else
                {
                    return _fdtContainer.DTMInstallationChanged == false;
                }
            }
        }

        /// <summary>
        /// Returns if DTM Catalog is updating.
        /// </summary>
        public bool IsRunning { get; set; }
        #endregion Properties

        #region Private Methods
        /// <summary>
        /// Update DTM Catalog
        /// Update Catalog, wait until end of the catalog updating and save updated file at
        /// defined path.
        /// </summary>
        private void Update()
        {
            try
            {
                if (this._fdtContainer != null)
                {
                    // IsRunning has to be set before Update starts, because the server may call
                    // Updated, which clears it, before the wait loop begins.
                    this.IsRunning = true;
                    this._fdtContainer.Update();

                    // Wait end of update.
                    // The end of update is indicated using the method Updated.
                    // The waiting time is a maximim of 300 seconds by typical computer DTM lists.
                    int i;
                    // Polls once a second while IsRunning is true, for at most 300 iterations, so
                    // the wait lasts about 300 seconds at most.
                    for (i = 0; this.IsRunning && i < 300; i++)
                    {
                        Thread.Sleep(1000);
                    }

                    // i reaches 300 only on timeout; the catalog is then not saved, and IsRunning
                    // stays true, so UptoDate keeps returning false.
                    if (i < 300)
                    {
                        this.Save();
                    }
                    else
                    {
                        throw new TimeoutException("DTM catalog update did not complete");
                    }
                }
            }
            catch
            {
                ApplicationContext.Logger.Error("Error while updating DTM catalog", false);
                throw;
            }
        }

        /// <summary>
        /// Save Catalog file
        /// Catalog file is saved at CatalogPath path. 
        /// </summary>
        public void Save()
        {
            // Saving is skipped while an update is still running, so a partial catalog is never
            // written.
            if (this._fdtContainer != null && !IsRunning)
            {
                this._fdtContainer.Save();
            }
        }
        #endregion Private Methods

        #region EventLogListener Members
        /// <summary>
        /// Unity Event Log Listener method.
        /// </summary>
        public void LogEvent(UnityLogEventTypeEnum eventType, string eventSource, string message)
        {
        }

        /// <summary>
        /// Unity Event Log Listener method.
        /// </summary>
        public void LogEvent_2(UnityLogEventTypeEnum eventType, string eventSource, string message, string parameters)
        {
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void BeforeUpdated(object sender, OEMFDTContainer.Runtime.FoundDtmDeviceTypesEventArgs args)
        {
            LogEvent(UnityLogEventTypeEnum.info, "listener", String.Format("{0} - {1} : {2}", "before update", "", ""));
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void Changed(object sender)
        {
            LogEvent(UnityLogEventTypeEnum.warning, "listener", String.Format("{0} - {1} : {2}", "Changed", "", ""));
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void Disposed(object sender)
        {
            LogEvent(UnityLogEventTypeEnum.warning, "listener", String.Format("{0} - {1} : {2}", "Disposed", "", ""));
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void DtmError(object sender, string dtmId, string message)
        {
            LogEvent(UnityLogEventTypeEnum.error, "listener", String.Format("{0} - {1} : {2}", "DtmError", dtmId, message));
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void FoundDtm(object sender, OEMFDTContainer.Runtime.FoundDtmEventArgs args)
        {
            LogEvent(UnityLogEventTypeEnum.info, "listener", String.Format("{0} - {1} : {2}", "foundDTM", args.ProgID, args.UseForDtmCatalogue));
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void FoundDtmLoaded(object sender, OEMFDTContainer.Runtime.FoundDtmLoadedEventArgs args)
        {
            LogEvent(UnityLogEventTypeEnum.info, "listener", String.Format("{0} - {1} : {2}", "foundDTMLoaded", args.ProgID, args.UseForDtmCatalogue));
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void Progress(object sender, OEMFDTContainer.Runtime.ProgressEventArgs args)
        {
        }

        /// <summary>
        /// Container Listener method
        /// </summary>
        public void Updated(object sender, string resultMessage)
        {
            LogEvent(UnityLogEventTypeEnum.info, "listener", String.Format("{0} - {1} : {2}", "Updated", "", resultMessage));
            // Clearing this flag is the completion signal that the wait loop in Update polls for.
            IsRunning = false;
        }
        #endregion EventLogListener Members
    }
}
