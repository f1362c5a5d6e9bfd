namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application
{
using System;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

/// <summary>
/// Gives access to the logger, the event manager and the tool's folder paths. It is disposable.
/// </summary>
public interface IEnvironment : IDisposable
{
    /// <summary>
    /// Gets the logger.
    /// </summary>
    /// <value>The logger.</value>
    ILogger Logger { get; }

        /// <summary>
        /// Gets the event manager.
        /// </summary>
        /// <value>The event manager.</value>
        IEventManager EventManager { get; }

    /// <summary>
    /// Gets the install path.
    /// </summary>
    /// <value>The install path.</value>
    string InstallPath { get;  }

    /// <summary>
    /// Gets the app data base path.
    /// </summary>
    /// <value>The app data base path.</value>
    string AppDataBasePath { get;  }

    /// <summary>
    /// Gets the resources path.
    /// </summary>
    /// <value>The resources path.</value>
    string ResourcesPath { get;  }

    /// <summary>
    /// Gets the datasheet path.
    /// </summary>
    /// <value>The datasheet path.</value>
    string DatasheetPath { get;  }

    /// <summary>
    /// Gets the image path.
    /// </summary>
    /// <value>The image path.</value>
    string ImagePath { get;  }

    /// <summary>
    /// Gets the catalog path.
    /// </summary>
    /// <value>The catalog path.</value>
    string CatalogPath { get; }

    /// <summary>
    /// Gets the project base folder.
    /// </summary>
    /// <value>The project base folder.</value>
    string ProjectBaseFolder { get;  }

    /// <summary>
    /// Gets the project folder.
    /// </summary>
    /// <value>The project folder.</value>
    string ProjectFolder { get; }

    /// <summary>
    /// Gets the save path.
    /// </summary>
    /// <value>The save path.</value>
    string SavedApplicationsDirectoryPath { get; }

    /// <summary>
    /// Gets the tmp project folder.
    /// </summary>
    /// <value>The tmp project folder.</value>
    string TmpProjectFolder { get;  }

    /// <summary>
    /// This is separate from TmpProjectFolder and has no doc comment to describe it.
    /// </summary>
    string TemporaryProjectsPath { get; }

    /// <summary>
    /// Creates a new workspace. Its effect on the path properties is not stated by this contract.
    /// </summary>
    void CreateNewWorkspace();
}
}
