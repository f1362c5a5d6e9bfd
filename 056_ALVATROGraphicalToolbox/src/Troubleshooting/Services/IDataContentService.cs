using System.Collections.Generic;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    /// <summary>
    /// Gathers data from different contributors.
    /// </summary>
    public interface IDataContentService
    {
        /// <summary>
        /// Gathers data from internal <see cref="IDataContentProvider"/> objects.
        /// </summary>
        /// <returns>An <see cref="IEnumerable{IDataContext}"/> with every gathered data.</returns>
        IEnumerable<IDataContext> GetDataContexts();
    }
}
