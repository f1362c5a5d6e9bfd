namespace ALVATRO.ToolPattern.Aspects
{
    /// <summary>
    /// Defines methods and properties for an aspect manager.
    /// </summary>
    public interface IInterceptionManager
    {
        /// <summary>
        /// Gets a set of the all the policies in the container.
        /// </summary>
        PolicySet Policies { get; }

        /// <summary>
        /// Initializes the aspect manager.
        /// </summary>
        void Initialize();
    }
}
