#region Using Directives

using System;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Resources;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Default environment used when no assembly marks its own environment type. Every path except
    /// ResourcesPath is empty and its setters ignore the value.
    /// </summary>
    public class CommonEnvironment : IEnvironment, IDisposable
    {
        private ILogger _logger;
        private IEventManager _eventManager;

        /// <summary>
        /// The resource path
        /// </summary>
        private string _resourcePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonEnvironment" /> class.
        /// </summary>
        public CommonEnvironment()
        {
            // BaseDirectory is the application's folder, so resources resolve relative to the
            // executable rather than the current working directory.
            _resourcePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.RESOURCE_PATH);
        }

        /// <summary>
        /// Gets a <see cref="CommonLogger"/> object that can be used for logging.
        /// </summary>
        public virtual ILogger Logger
        {
            get
            {
                // Created on first use without locking; two threads reading at once can each build
                // a logger.
                if(_logger == null)
                    _logger = new CommonLogger();
                return _logger;
            }
        }

        /// <summary>
        /// Gets an <see cref="CommonEventManager"/> object that can be used for raising events.
        /// </summary>
        public virtual IEventManager EventManager
        {
            get
            {
                // Creating the event manager starts its background watchdog task, so this getter
                // has that side effect on first read.
                if (_eventManager == null)
                    _eventManager = new CommonEventManager();
                return _eventManager;
            }
        }


        /// <summary>
        /// Gets the resources path.
        /// </summary>
        /// <value>The resources path.</value>
        public virtual string ResourcesPath { get { return _resourcePath; } protected set { _resourcePath = value; } }

        /// <summary>
        /// Gets the datasheet path.
        /// </summary>
        /// <value>The datasheet path.</value>
        public virtual string DatasheetPath { get { return String.Empty; } }

        /// <summary>
        /// Gets the image path.
        /// </summary>
        /// <value>The image path.</value>
        public virtual string ImagePath { get { return String.Empty; } }

        /// <summary>
        /// Gets the catalog path.
        /// </summary>
        /// <value>The catalog path.</value>
        public virtual string CatalogPath { get { return String.Empty; } }

        /// <summary>
        /// Gets or sets the project base folder.
        /// This folder is the parent folder of all the projects present on the computer.
        /// </summary>
        /// <value>The project base folder.</value>
        public virtual string ProjectBaseFolder { get { return String.Empty; } set { return; }  }

        /// <summary>
        /// Gets or sets the project folder.
        /// This folder is the parent folder of all the files that can be used for a project.
        /// </summary>
        /// <value>The project folder.</value>
        public virtual string ProjectFolder { get { return String.Empty; } set { return; }  }

        /// <summary>
        /// Gets or sets the file path of the saved application list.
        /// </summary>
        /// <value>The file path of the saved application list.</value>
        public virtual string SavedApplicationsDirectoryPath { get { return String.Empty; } set { return; } }

        /// <summary>
        /// Gets or sets the tmp folder.
        /// </summary>
        /// <value>The tmp folder.</value>
        public virtual string TmpProjectFolder { get { return String.Empty; } set { return; } }

        /// <summary>
        /// Gets or sets the path in which temporary projects are stored.
        /// </summary>
        /// <value>The path in which temporary projects are stored.</value>
        public virtual string TemporaryProjectsPath { get { return String.Empty; } set { return; } }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Creates a new working environment.
        /// </summary>
        public void CreateNewWorkspace()
        {
        }
    }
}
