using System;

namespace ALVATRO.ToolPattern.Modularity
{
    /// <summary>
    /// Defines functionality for a Workbench module.
    /// </summary>
    public interface IModule : IDisposable
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Determines whether this can be disposed.
        /// </summary>
        /// <returns><c>true</c> if this instance can be disposed; otherwise, <c>false</c>.</returns>
        bool CanDispose();
    }
}
