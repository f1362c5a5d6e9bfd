/*
 * Supplies the environment that ApplicationContext creates when no class carries
 * ApplicationEnvironmentAttribute. It sets only ResourcesPath, under the application base
 * directory. It creates one logger and one event manager on first access and reuses them
 * afterwards.
 */
using System;
using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application
{
    public class CommonEnvironment : IEnvironment
    {
        public CommonEnvironment()
        {
            // Every other path property stays null unless a derived class sets it, or, for
            // SavedApplicationsDirectoryPath, any caller sets it.
            this.ResourcesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.RESOURCE_PATH);
        }



        private ILogger _logger;
        private IEventManager _eventManager;

        /// <summary>
        /// Building a CommonLogger runs the log4net configuration, so that happens on the first
        /// read of Logger.
        /// </summary>
        public virtual ILogger Logger { get { if (_logger == null) _logger = new CommonLogger(); return _logger; } }
        /// <summary>
        /// Building the manager starts its background watchdog task, so the first read of
        /// EventManager starts that loop.
        /// </summary>
        public virtual IEventManager EventManager { get { if (_eventManager == null) _eventManager = new CommonEventManager(); return _eventManager; } }
        public string InstallPath { get; protected set; }
        public string AppDataBasePath { get; protected set; }
        public string ResourcesPath { get; protected set; }
        public string DatasheetPath { get; protected set; }
        public string ImagePath { get; protected set; }
        public string CatalogPath { get; protected set; }
        public string ProjectBaseFolder { get; protected set; }
        public string ProjectFolder { get; protected set; }
        public string SavedApplicationsDirectoryPath { get; set; }
        public string TmpProjectFolder { get; protected set; }
        public string TemporaryProjectsPath { get; protected set; }

        public virtual void Dispose()
        {
        }

        public void CreateNewWorkspace()
        {
        }
    }
}
