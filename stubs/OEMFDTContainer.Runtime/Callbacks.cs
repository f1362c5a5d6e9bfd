// Stand-in for the callback side of the OEM FDT container (OEMFDTContainer.Runtime.Callbacks): the interfaces
// a container's host implements (environment, database adapter, DTM catalog record, log listener) and the
// record events. Marker interfaces carry no members: nothing in this program calls one.
using System;

namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Severity of a message the container sends to its host's log listener.</summary>
    public enum LogEventTypeEnum
    {
        fdtInfo = 1,
        info,
        warning,
        error,
        exception,
        intern
    }

    /// <summary>The host's log: the container reports through it.</summary>
    public interface ILogEventListener
    {
        void LogEvent(LogEventTypeEnum eventType, string eventSource, string message);

        void LogEvent(LogEventTypeEnum eventType, string eventSource, string message, string parameters);
    }

    public interface IProjectRecord
    {
    }

    public interface IDTMCallbackInterceptor
    {
    }

    public interface IEnvironmentCommChannels
    {
    }

    public interface IEnvironmentGui
    {
    }

    public interface IMultiUserEnvironment
    {
    }

    /// <summary>What the host gives the runtime frame at start: its services, of which the database holds the DTM catalog.</summary>
    public interface IEnvironment
    {
        IDTMCallbackInterceptor CallbackInterceptor { get; }

        IDBAdapter Database { get; }

        IEnvironmentCommChannels EnvironmentCommChannels { get; }

        IEnvironmentGui EnvironmentGui { get; }

        IMultiUserEnvironment MultiUserEnvironment { get; }
    }

    /// <summary>The host's storage: the DTM catalog record and (before FDT 1.2) the project records.</summary>
    public interface IDBAdapter : IDisposable
    {
        IDTMCatalogRecord GetDTMCatalogRecord();

        IProjectRecord CreateNewProjectRecord(string projectName, UserInformation userInformation);

        IProjectRecord GetProjectRecord(string projectName, UserInformation userInformation, DataAccessModeEnum dataAccessMode, out UserInformation[] competitiveUser);
    }

    /// <summary>A stored record the container can lock while it writes.</summary>
    public interface IDBRecord : IDisposable
    {
        DBRecordEvents Events { get; }

        bool IsLocked { get; }

        bool Lock(UserInformation userInformation, out UserInformation lockedByUser);

        void Unlock();

        void TriggerDataChangedEvent(string changedData, string changeInfo);
    }

    /// <summary>The DTM catalog as the host stores it: the catalog's XML text.</summary>
    public interface IDTMCatalogRecord : IDBRecord
    {
        string Load();

        void Save(string xmlDTMCatalog);
    }

    /// <summary>Events of a stored record (none is raised by this program's records).</summary>
    public class DBRecordEvents
    {
    }
}
