using System;
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern.DataExchange.Policies;

namespace ALVATRO.ToolPattern.DataExchange
{
    /// <summary>
    /// Defines functionality implemented by a container of set of indexed data.
    /// </summary>
    public interface IDataContainer : IEnumerable<IDataEntry>
    {
        /// <summary>
        /// Event raised when data has been registered.
        /// </summary>
        event EventHandler<RegisterEventArgs> Registered;

        /// <summary>
        /// Event raised when data has been requested.
        /// </summary>
        event EventHandler<RequestEventArgs> Requested;

        /// <summary>
        /// Event raised when data has been removed.
        /// </summary>
        event EventHandler<RemovedEventArgs> Removed;

        /// <summary>
        /// Gets the data entry for specified name.
        /// </summary>
        /// <param name="name">Name of the data entry to resolve.</param>
        /// <returns>A <see cref="IDataEntry"/> if exists or creates new instance of <see cref="DataEntry"/>.</returns>
        /// <exception cref="ArgumentNullException">Raised if <paramref name="name"/> is null.</exception>
        IDataEntry this[string name] { get; }

        /// <summary>
        /// Registers specified <see cref="DataItem"/> in the container under specified <paramref name="name"/>.
        /// </summary>
        /// <param name="dataItem">The <see cref="DataItem"/> resource to register.</param>
        /// <param name="name">The indexing name.</param>
        /// <param name="policies">The <see cref="IContainerPolicy"/>.</param>
        /// <exception cref="ArgumentNullException">Raised if either <paramref name="dataItem"/> or <paramref name="name"/> are null.</exception>
        /// <seealso cref="Register(object,string,IContainerPolicy[])"/>
        void Register(DataItem dataItem, string name, params IContainerPolicy[] policies);

        /// <summary>
        /// Overloaded. Registers specified <paramref name="data"/> in the container under specified <paramref name="name"/>.
        /// </summary>
        /// <param name="data">An instance of any class.</param>
        /// <param name="name">The name.</param>
        /// <param name="policies">The policies.</param>
        /// <exception cref="ArgumentNullException">Raised if either <paramref name="data"/> or <paramref name="name"/> are null.</exception>
        /// <seealso cref="Register(DataItem,string,IContainerPolicy[])"/>
        void Register(object data, string name, params IContainerPolicy[] policies);

        /// <summary>
        /// Resolves the specified data.
        /// </summary>
        /// <param name="name">The data name.</param>
        /// <returns>An instance of the resolved <see cref="DataItem"/> or null if not found.</returns>
        /// <exception cref="ArgumentNullException">Raised if either <paramref name="name"/> is null.</exception>
        IEnumerable<DataItem> Request(string name);

        /// <summary>
        /// Removes all registrations of data specified by <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The indexing name.</param>
        /// <exception cref="ArgumentNullException">Raised if either <paramref name="name"/> is null.</exception>
        void Remove(string name);
    }

    /// <summary>
    /// Represent set of data indexed by name from same producer.
    /// </summary>
    public interface IDataEntry : IEnumerable<DataItem>
    {
        /// <summary>Gets the name of the entry.</summary>
        string Name { get; }
    }
}
