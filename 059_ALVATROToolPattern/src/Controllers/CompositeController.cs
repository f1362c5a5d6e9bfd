/*
 * Groups several controllers under one work item so they act as a single IController. Execute runs
 * them and Dispose disposes them, both in the order they were given.
 */
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Controllers
{
    // Represents a composite of controllers.
    public sealed class CompositeController : DisposableBase, IController
    {
        List<Controller> controllers = new List<Controller>();
        private WorkItem workItem;

        public ICollection<Controller> Controllers
        {
            get { return controllers; }
        }

        public WorkItem WorkItem
        {
            get { return workItem; }
        }

        public CompositeController(Controller[] controllers, WorkItem workItem)
        {
            // The array is copied into a private list, so later changes to it have no effect; a
            // null array throws.
            this.controllers.AddRange(controllers.AsEnumerable());
            this.workItem = workItem;
        }

        public void Execute()
        {
            foreach (var controller in controllers)
            {
                controller.Execute();
            }
        }

        /// <summary>
        /// Controllers are disposed only on explicit disposal, and then the list is emptied. The
        /// work item is not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var controller in controllers)
                {
                    controller.Dispose();
                }
                controllers.Clear();
            }
        }
    }
}
