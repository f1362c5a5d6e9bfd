namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation
{
    using System;
    using System.Collections.Generic;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Configuration;
    
    /// <summary>
    /// Defines methods and behaviors for creation of IDataContentProvider and its derivation based on IContentProviderConfiguration
    /// </summary>
    public class ContentProviderFactory : IContentProviderFactory
    {
        /// <summary>
        /// Creates the content provider.
        /// </summary>
        /// <param name="configuration">
        /// The configuration from which provider will be rebuild.
        /// </param>
        /// <returns>
        /// The content provider created from the configuration.
        /// </returns>
        /// <exception cref="NotSupportedException"></exception>
        public IDataContentProvider CreateContentProvider(IContentProviderConfiguration configuration)
        {
            // Only logging configurations are supported. Any other type, and null, ends in
            // NotSupportedException.
            if (configuration is ILoggingProviderConfiguration)
            {
                return new LoggingDataProvider((ILoggingProviderConfiguration)configuration);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates the content providers.
        /// </summary>
        /// <param name="configurations">
        /// The configurations from which providers will be rebuild.
        /// </param>
        /// <returns>
        /// The content providers created from the configurations.
        /// </returns>
        ///<exception cref="NotSupportedException"></exception>
        public IEnumerable<IDataContentProvider> CreateContentProviders(IEnumerable<IContentProviderConfiguration> configurations)
        {
            // Lazy iterator: each provider is created only when the result is enumerated. A null
            // sequence or an unsupported configuration throws at that point, after earlier
            // providers were already yielded.
            foreach (IContentProviderConfiguration configuration in configurations)
            {
                yield return CreateContentProvider(configuration);
            }

            yield break;
        }
    }
}
