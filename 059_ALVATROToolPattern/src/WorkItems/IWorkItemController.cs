namespace ALVATRO.ToolPattern.WorkItems
{
    using System;
    using ALVATRO.ToolPattern.Controllers;

    /// <summary>
    /// Provides an interface abstraction for working with work item controllers.
    /// </summary>
    public interface IWorkItemController : IDisposable, IController
    {
        /// <summary>
        ///   释放之前的检查
        /// </summary>
        /// <returns></returns>
        bool CanDispose();
    }
}
