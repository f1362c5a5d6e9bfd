namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// Defines functionality implemented by classes that need initialization, pending initialization exclusively invoked by container.
    /// </summary>
    /// <seealso cref="IInitialize{T}" />
    /// <seealso cref="IExtension{TOwner}" />
    public interface IInitializable
    {
        /// <summary>
        /// Invoked by container initialization, upon instance construction.
        /// </summary>
        void Initialize();
    }
}
