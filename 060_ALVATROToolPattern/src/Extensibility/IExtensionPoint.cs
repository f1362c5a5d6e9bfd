namespace ALVATRO.ToolPattern.Extensibility
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ALVATRO.ToolPattern.ComponentModel;

    /// <summary>
    /// Defines functionality for an extension point.
    /// </summary>
    public interface IExtensionPoint : IRecomposable<object>, IEnumerable<object>, INotifyPropertyChanged
    {
        /// <summary>Gets the contract name.</summary>
        /// <value>The contract name.</value>
        string ContractName { get; }

        /// <summary>
        /// Gets this extension point as typed by specified contract.
        /// </summary>
        /// <typeparam name="TContract">The type of contract.</typeparam>
        /// <returns>An <see cref="IExtensionPoint{TContract}"/>.</returns>
        IExtensionPoint<TContract> AsContractTyped<TContract>();

        /// <summary>
        /// Gets this extension point as typed by specified contract type.
        /// </summary>
        /// <param name="contractType">The contract type.</param>
        /// <returns>The typed extension point.</returns>
        object AsContractTyped(Type contractType);
    }

    /// <summary>
    /// Defines functionality for a typed extension point.
    /// </summary>
    /// <typeparam name="TContract">The type of contract.</typeparam>
    public interface IExtensionPoint<TContract> : IRecomposable<TContract>, IEnumerable<TContract>, INotifyPropertyChanged
    {
        /// <summary>Gets the contract name.</summary>
        /// <value>The contract name.</value>
        string ContractName { get; }
    }
}
