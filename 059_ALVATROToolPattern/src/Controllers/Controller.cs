using CommonServiceLocator;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Controllers
{
    // Represents an abstract controller.
    public abstract class Controller : DisposableBase, IController
    {
        // When implemented in a derived class, executes the controller's default action.
        public abstract void Execute();

        // Gets the controller's root work item.
        public WorkItem WorkItem
        {
            get;
            private set;
        }

        // Initializes a new instance of the Controller class.
        protected Controller(WorkItem workItem)
        {
            // Set once here, because the setter is private.
            WorkItem = workItem;
        }

        // Create a new instance of the object's type from the child work item container.
        protected TInstance CreateInstance<TController, TInstance>(string instanceName)
        {
            // The instance is resolved after With is applied to the work item for TController and
            // this controller, not from WorkItem directly.
            return WorkItem.With(typeof(TController), this).GetInstance<TInstance>(instanceName);
        }

        // Create a new instance of the object's type from the child work item container.
        protected TInstance CreateInstance<TController, TInstance>()
        {
            return WorkItem.With(typeof(TController), this).GetInstance<TInstance>();
        }
    }
}
