using System.Collections.Generic;
using ALVATRO.GraphicalToolbox.Troubleshooting.Configuration;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    /// <summary>
    /// Factory that provides <see cref="IDataContentProvider"/> objects.
    /// </summary>
    public interface IContentProviderFactory
    {
        /// <summary>
        /// Creates an <see cref="IDataContentProvider"/> for the specified configuration.
        /// </summary>
        /// <returns>A <see cref="IDataContentProvider"/> object.</returns>
        IDataContentProvider CreateContentProvider(IContentProviderConfiguration configuration);

        /// <summary>
        /// Creates multiple <see cref="IDataContentProvider"/> objects for the collection of configurations.
        /// </summary>
        /// <returns>Returns a <see cref="IEnumerable{IDataContentProvider}"/> with the created objects.</returns>
        IEnumerable<IDataContentProvider> CreateContentProviders(IEnumerable<IContentProviderConfiguration> configurations);
    }
}
