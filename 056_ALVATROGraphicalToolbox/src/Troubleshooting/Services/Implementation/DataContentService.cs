namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.ComponentModel;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Parameters;
    using ALVATRO.ToolPattern.Parameters.Contexts;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Configuration;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
    using System.IO;

    /// <summary>
    /// Gathering service that is responsible for collecting the data contexts of all content providers
    /// </summary>
    public class DataContentService : IDataContentService
    {
        #region Fields

        /// <summary>
        /// Contains all providers that has been loaded by Content provider factory
        /// </summary>
        private readonly List<IDataContentProvider> providers;

        #endregion

        #region Events

        /// <summary>
        /// Event represents error in provider.
        /// </summary>
        public event EventHandler<EventArgs<IDataContentProvider>> OnError;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes the new instance of DataContentService
        /// </summary>
        /// <param name="factory">
        /// Factory that encapsulates content provider creation operations
        /// </param>
        /// <param name="parametersService">
        /// Service that represents parameters for troubleshooting tool
        /// </param>         
        public DataContentService(IContentProviderFactory factory, IParametersService parametersService)
        {
            Requires.NotNull(factory, "factory");
            Requires.NotNull(parametersService, "parametersService");
            
            // Adding untracked provider.
            var loggingConfiguration = new LoggingProviderConfiguration("Application logs", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zallanex Electric\\ALVATRO\\logs\\"));  
            // The built-in logging provider is always first and exists even when no settings are
            // stored. It reads the logs folder under the user's ApplicationData.
            this.providers = new List<IDataContentProvider>() 
            {
                new LoggingDataProvider(loggingConfiguration)
            };           

            var settings = parametersService.GetValue<ContentServiceSettings>("http://zallanex-electric.com/parameters/general/troubleshooting/datacontentservice");
            if (settings != null && settings.Providers != null)
            {
                // AddRange enumerates the factory result here, so a NotSupportedException from an
                // unsupported configuration escapes this constructor.
                this.providers.AddRange(factory.CreateContentProviders(settings.Providers.Cast<IContentProviderConfiguration>()));
            }
        }

        #endregion

        #region Public members

        /// <summary>
        /// Gets data context based on internal equipment providers
        /// </summary>
        /// <returns>
        /// The data contexts gathered from all providers
        /// </returns>        
        public IEnumerable<IDataContext> GetDataContexts()
        {
            IEnumerable<IDataContext> dataContexts = new List<IDataContext>();

            foreach (IDataContentProvider provider in this.providers)
            {
                try
                {
                    // GetDataContexts runs here, inside the try, but Union itself is deferred
                    // until the caller enumerates. Union drops duplicates by the contexts' own
                    // equality.
                    dataContexts = dataContexts.Union(provider.GetDataContexts());
                }
                catch (DataContentProviderException)
                {
                    // Only DataContentProviderException is handled; that provider is skipped and
                    // reported through OnError. Other exceptions propagate to the caller.
                    InvokeOnError(new EventArgs<IDataContentProvider>(provider));                    
                }
            }

            return dataContexts;
        }

        private void InvokeOnError(EventArgs<IDataContentProvider> e)
        {
            // Copied to a local so that a subscriber removed between the check and the call cannot
            // leave a null handler.
            EventHandler<EventArgs<IDataContentProvider>> handler = this.OnError;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion


    }
}
