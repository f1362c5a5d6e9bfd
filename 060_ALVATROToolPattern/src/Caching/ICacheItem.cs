using System;

namespace ALVATRO.ToolPattern.Caching
{
    /// <summary>
    /// Defines a cache item.
    /// </summary>
    public interface ICacheItem
    {
        /// <summary>
        /// Gets the last time the item was accessed.
        /// </summary>
        DateTime LastAccessedTime { get; }
    }
}
