// Stand-in for the OEM FDT container runtime (OEMFDTContainer.Runtime): the runtime frame, built from its
// configuration XML, started with the host's environment, user and log listener, and the DTM catalog it hands
// out. The catalog is kept in the host's database record (IDTMCatalogRecord, as XML); an update looks for the
// DTMs installed on this machine, which has no FDT/DTM installation: it finds none, reports so through the
// catalog events, and a save stores the empty catalog.
using System;
using System.Xml;
using OEMFDTContainer.Runtime.Callbacks;

namespace OEMFDTContainer.Runtime
{
    public enum DataAccessModeEnum
    {
        Read,
        ReadWrite,
        Exclusive
    }

    public enum UserRoleEnum
    {
        administrator = 1,
        planningEngineer,
        maintenanceEngineer,
        systemOperator,
        systemObserver
    }

    public enum OperationPhaseEnum
    {
        engineering = 1,
        commissioning,
        runtime,
        notSupported,
        service
    }

    /// <summary>An FDT specification version; a new one is the version this container implements (1.2.1.0).</summary>
    public class FDTVersion
    {
        public FDTVersion()
            : this(1, 2, 1, 0)
        {
        }

        public FDTVersion(int major, int minor, int release, int build)
        {
            Major = major;
            Minor = minor;
            Release = release;
            Build = build;
        }

        public int Major { get; private set; }

        public int Minor { get; private set; }

        public int Release { get; private set; }

        public int Build { get; private set; }
    }

    /// <summary>The user the container works for.</summary>
    public class UserInformation
    {
        public UserInformation()
        {
            UserRole = UserRoleEnum.planningEngineer;
            OperationPhase = OperationPhaseEnum.engineering;
        }

        public int CultureLCID { get; set; }

        public string UserName { get; set; }

        public string SessionInfo { get; set; }

        public string MachineInfo { get; set; }

        public UserRoleEnum UserRole { get; set; }

        public OperationPhaseEnum OperationPhase { get; set; }

        /// <summary>
        /// Operation phases came with FDT 1.2: an older version supports none; from 1.2 on the user's phase holds.
        /// </summary>
        public OperationPhaseEnum GetValidOperationPhase(FDTVersion fdtVersion)
        {
            if (fdtVersion.Major < 1 || (fdtVersion.Major == 1 && fdtVersion.Minor < 2))
            {
                return OperationPhaseEnum.notSupported;
            }

            return OperationPhase;
        }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int percent)
        {
            Percent = percent;
        }

        public int Percent { get; private set; }
    }

    public class FoundDtmDeviceTypesEventArgs : EventArgs
    {
        public FoundDtmDeviceTypesEventArgs(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    public class FoundDtmEventArgs : EventArgs
    {
        public FoundDtmEventArgs(string progID, bool useForDtmCatalogue)
        {
            ProgID = progID;
            UseForDtmCatalogue = useForDtmCatalogue;
        }

        public string ProgID { get; private set; }

        public bool UseForDtmCatalogue { get; private set; }
    }

    public class FoundDtmLoadedEventArgs : FoundDtmEventArgs
    {
        public FoundDtmLoadedEventArgs(string progID, bool useForDtmCatalogue)
            : base(progID, useForDtmCatalogue)
        {
        }
    }

    public delegate void DTMCatalogBeforeUpdatedEventHandler(object sender, FoundDtmDeviceTypesEventArgs args);

    public delegate void DTMCatalogChangedEventHandler(object sender);

    public delegate void DisposedEventHandler(object sender);

    public delegate void DTMErrorEventHandler(object sender, string dtmId, string message);

    public delegate void DTMCatalogFoundDtmEventHandler(object sender, FoundDtmEventArgs args);

    public delegate void DTMCatalogFoundDtmLoadedEventHandler(object sender, FoundDtmLoadedEventArgs args);

    public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);

    public delegate void DTMCatalogUpdatedEventHandler(object sender, string resultMessage);

    /// <summary>The events of a DTM catalog.</summary>
    public class DTMCatalogEvents
    {
        public event DTMCatalogBeforeUpdatedEventHandler BeforeUpdated;
        public event DTMCatalogChangedEventHandler Changed;
        public event DisposedEventHandler Disposed;
        public event DTMErrorEventHandler DtmError;
        public event DTMCatalogFoundDtmEventHandler FoundDtm;
        public event DTMCatalogFoundDtmLoadedEventHandler FoundDtmLoaded;
        public event ProgressEventHandler Progress;
        public event DTMCatalogUpdatedEventHandler Updated;

        internal void OnBeforeUpdated(object sender, FoundDtmDeviceTypesEventArgs args) { if (BeforeUpdated != null) BeforeUpdated(sender, args); }
        internal void OnChanged(object sender) { if (Changed != null) Changed(sender); }
        internal void OnDisposed(object sender) { if (Disposed != null) Disposed(sender); }
        internal void OnProgress(object sender, ProgressEventArgs args) { if (Progress != null) Progress(sender, args); }
        internal void OnUpdated(object sender, string resultMessage) { if (Updated != null) Updated(sender, resultMessage); }
    }

    public interface IDTMCatalog : IDisposable
    {
        DTMCatalogEvents Events { get; }

        bool DTMInstallationChanged { get; }

        void Update();

        void StopUpdate();

        void Save();
    }

    public interface IRuntimeFrame
    {
        void Start(IEnvironment environment, UserInformation userInformation, ILogEventListener logEventListener);

        IDTMCatalog GetDTMCatalog(DataAccessModeEnum requestedAccessMode, UserInformation userInformation, ILogEventListener logEventListener);

        void DisposeRequest(bool force);
    }

    /// <summary>
    /// The container's runtime frame. Built from its configuration (the text of RuntimeFrame.dll.config), it must
    /// be started before it hands out the DTM catalog; after DisposeRequest it refuses both.
    /// </summary>
    public class RuntimeFrame : IRuntimeFrame
    {
        private IEnvironment _environment;
        private DTMCatalog _catalog;
        private bool _disposed;

        public RuntimeFrame(string configurationXml)
        {
            XmlDocument configuration = new XmlDocument();
            configuration.XmlResolver = null;
            configuration.LoadXml(configurationXml);
        }

        public void Start(IEnvironment environment, UserInformation userInformation, ILogEventListener logEventListener)
        {
            if (_disposed) throw new ObjectDisposedException("RuntimeFrame");
            if (environment == null) throw new ArgumentNullException("environment");

            _environment = environment;
            if (logEventListener != null)
            {
                logEventListener.LogEvent(LogEventTypeEnum.info, "RuntimeFrame", "Runtime frame started");
            }
        }

        public IDTMCatalog GetDTMCatalog(DataAccessModeEnum requestedAccessMode, UserInformation userInformation, ILogEventListener logEventListener)
        {
            if (_disposed) throw new ObjectDisposedException("RuntimeFrame");
            if (_environment == null) throw new InvalidOperationException("The runtime frame is not started.");
            if (_environment.Database == null) throw new InvalidOperationException("The environment has no database for the DTM catalog.");

            _catalog = new DTMCatalog(_environment.Database.GetDTMCatalogRecord(), requestedAccessMode, logEventListener);
            return _catalog;
        }

        public void DisposeRequest(bool force)
        {
            if (_catalog != null)
            {
                _catalog.Dispose();
                _catalog = null;
            }

            _environment = null;
            _disposed = true;
        }
    }

    /// <summary>
    /// The DTM catalog, stored in the host's catalog record as a DTMCatalogDataset document. This machine has
    /// no DTM installed: an update finds none, so the installation differs from the stored catalog as long as
    /// the stored one is missing or lists DTMs.
    /// </summary>
    internal class DTMCatalog : IDTMCatalog
    {
        private const string DatasetNamespace = "http://tempuri.org/DTMCatalogDataset.xsd";

        private IDTMCatalogRecord _record;
        private readonly DataAccessModeEnum _accessMode;
        private readonly ILogEventListener _log;
        private int _installedDtmCount = -1;
        private bool _stopRequested;

        public DTMCatalog(IDTMCatalogRecord record, DataAccessModeEnum accessMode, ILogEventListener log)
        {
            _record = record;
            _accessMode = accessMode;
            _log = log;
            Events = new DTMCatalogEvents();
        }

        public DTMCatalogEvents Events { get; private set; }

        public bool DTMInstallationChanged
        {
            get
            {
                XmlDocument stored = StoredCatalog();
                return stored == null || stored.DocumentElement.ChildNodes.Count != 0;
            }
        }

        public void Update()
        {
            _stopRequested = false;
            Events.OnBeforeUpdated(this, new FoundDtmDeviceTypesEventArgs(0));
            // The DTMs of this machine: none is installed.
            _installedDtmCount = 0;
            Events.OnProgress(this, new ProgressEventArgs(100));
            Events.OnUpdated(this, _stopRequested ? "Update stopped" : string.Format("{0} DTM found", _installedDtmCount));
        }

        public void StopUpdate()
        {
            _stopRequested = true;
        }

        public void Save()
        {
            if (_accessMode == DataAccessModeEnum.Read)
            {
                throw new InvalidOperationException("The DTM catalog was opened read-only.");
            }
            if (_installedDtmCount < 0)
            {
                throw new InvalidOperationException("The DTM catalog has not been updated.");
            }

            UserInformation lockedBy;
            if (!_record.Lock(null, out lockedBy))
            {
                throw new InvalidOperationException("The DTM catalog is locked.");
            }
            try
            {
                _record.Save(string.Format("<DTMCatalogDataset xmlns=\"{0}\" />", DatasetNamespace));
            }
            finally
            {
                _record.Unlock();
            }
            Events.OnChanged(this);
            if (_log != null)
            {
                _log.LogEvent(LogEventTypeEnum.info, "DTMCatalog", "DTM catalog saved");
            }
        }

        public void Dispose()
        {
            if (_record != null)
            {
                _record = null;
                Events.OnDisposed(this);
            }
        }

        private XmlDocument StoredCatalog()
        {
            string xml = _record.Load();
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            return document;
        }
    }
}
