namespace ALVATRO.ToolPattern.ComponentModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Defines functionality for classes whose instances can be extended with additional instances.
    /// </summary>
    /// <typeparam name="TOwner">The type being extended. Must implement <see cref="IExtensibleObject{TOwner}"/>.</typeparam>
    public interface IExtensibleObject<TOwner>
      where TOwner : IExtensibleObject<TOwner>
    {
        /// <summary>
        /// Gets a collection of extenders attached to the extended object.
        /// </summary>
        /// <value>The extenders attached to the extended object.</value>
        IExtensionCollection<TOwner> Extensions { get; }
    }

    /// <summary>
    /// Defines functionality for collection of extensions.
    /// </summary>
    /// <typeparam name="TOwner">The type being extended.</typeparam>
    public interface IExtensionCollection<TOwner> : ICollection<IExtension<TOwner>>
      where TOwner : IExtensibleObject<TOwner>
    {
        /// <summary>
        /// Finds first extension of particular type from the collection.
        /// </summary>
        /// <typeparam name="TExtension">Type of extension.</typeparam>
        /// <returns>First instance of type implementing <see cref="IExtension{TOwner}"/>.</returns>
        /// <exception cref="InvalidOperationException">Raised if the collection is empty.</exception>
        TExtension Find<TExtension>()
          where TExtension : IExtension<TOwner>;

        /// <summary>
        /// Find all extensions of particular type from the collection.
        /// </summary>
        /// <typeparam name="TExtension">Type of extension.</typeparam>
        /// <returns>All instances of type implementing <see cref="IExtension{TOwner}"/>.</returns>
        IEnumerable<TExtension> FindAll<TExtension>()
          where TExtension : IExtension<TOwner>;
    }

    /// <summary>
    /// Defines extension of <see cref="IExtensibleObject{TOwner}" /> used when extension requires extended object reference.
    /// </summary>
    /// <typeparam name="TOwner">The type of object to extend.</typeparam>
    public interface IExtension<TOwner>
      where TOwner : IExtensibleObject<TOwner>
    {
        /// <summary>
        /// Attach extension to extended object.
        /// </summary>
        /// <param name="owner">The object reference.</param>
        void Attach(TOwner owner);

        /// <summary>
        /// Detach extension from extended object.
        /// </summary>
        /// <param name="owner">The object reference.</param>
        void Detach(TOwner owner);
    }
}
