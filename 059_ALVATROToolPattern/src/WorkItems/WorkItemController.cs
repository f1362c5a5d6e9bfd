namespace ALVATRO.ToolPattern.WorkItems
{
    using ALVATRO.ToolPattern.Controllers;

    /// <summary>
    /// Base of the controllers a <see cref="WorkItem"/> runs: <see cref="Execute"/> configures,
    /// then starts the controller.
    /// </summary>
    public abstract class WorkItemController : Controller, IWorkItemController
    {
        protected WorkItemController(WorkItem workItem)
            : base(workItem)
        {
        }

        /// <summary>
        /// Configure always runs before Start.
        /// </summary>
        public override void Execute()
        {
            Configure();
            Start();
        }

        /// <summary>
        /// Returns whether the controller can be disposed now.
        /// </summary>
        public virtual bool CanDispose()
        {
            return true;
        }

        /// <summary>
        /// Called first by <see cref="Execute"/>, to configure the work item's container, commands
        /// or events.
        /// </summary>
        protected virtual void Configure()
        {
        }

        /// <summary>
        /// Called by <see cref="Execute"/> after <see cref="Configure"/>, to start the controller.
        /// </summary>
        protected virtual void Start()
        {
        }
    }
}
