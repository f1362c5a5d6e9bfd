using System;
using MELSALIO.Common.Interface.Event;

namespace MELSALIO.Common.Interface.Application
{
    /// <summary>
    /// Shared services and folders for the application. Dispose it only at shutdown, because it
    /// owns the logger and the event manager.
    /// </summary>
    public interface IEnvironment : IDisposable
    {
        // Logger in charge of (rolling) logs
        ILogger Logger { get; }

        // Event management
        IEventManager EventManager { get; }

        // Application resources path
        string ResourcesPath { get; }

        // Existing data sheet path
        string DatasheetPath { get; }

        // Application picture path
        string ImagePath { get; }

        // Application catalog path
        string CatalogPath { get; }

        /// <summary>
        /// Root under which project folders are created.
        /// </summary>
        string ProjectBaseFolder { get; set; }

        // Current/saved project
        string ProjectFolder { get; set; }

        /// <summary>
        /// Folder where saved applications are stored.
        /// </summary>
        string SavedApplicationsDirectoryPath { get; set; }

        // Last created project
        string TmpProjectFolder { get; set; }

        /// <summary>
        /// Holds the temporary projects; TmpProjectFolder points to the last one created.
        /// </summary>
        string TemporaryProjectsPath { get; set; }

        /// <summary>
        /// Builds a fresh workspace from the folder settings above.
        /// </summary>
        void CreateNewWorkspace();
    }
}
