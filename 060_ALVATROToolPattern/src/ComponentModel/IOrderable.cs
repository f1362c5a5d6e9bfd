namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// Provides mechanism to specify ordering of interface implementations.
    /// </summary>
    public interface IOrderable
    {
        /// <summary>
        /// Gets the order of this instance.
        /// </summary>
        /// <value>The order of this instance.</value>
        int Order { get; }
    }
}
