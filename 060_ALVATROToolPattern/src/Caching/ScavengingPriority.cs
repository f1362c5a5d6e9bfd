namespace ALVATRO.ToolPattern.Caching
{
    /// <summary>
    /// Defines the priority of a cache item when the cache is scavenged.
    /// </summary>
    public enum ScavengingPriority
    {
        /// <summary>
        /// Low scavenging priority.
        /// </summary>
        Low,

        /// <summary>
        /// Normal scavenging priority.
        /// </summary>
        Normal,

        /// <summary>
        /// High scavenging priority.
        /// </summary>
        High
    }
}
