using System.Linq;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Modularity
{
    // Defines a default lifespan module.
    public abstract class Module : ModuleBase
    {
        private WorkItem workItem;

        // Gets the module's root work item.
        protected WorkItem RootWorkItem
        {
            get { return workItem; }
        }

        // Initializes a new instance of the Module class.
        protected Module(ModuleContext context)
            : base(context)
        {
        }

        // Initializes the module at startup.
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            IUnityContainer parentContainer = this.GetService<IUnityContainer>();
            workItem = ConfigureRoot(parentContainer);
            workItem.Run();
        }

        // Configure the root work item.
        protected virtual WorkItem ConfigureRoot(IUnityContainer container)
        {
            // The root work item is created from the module's container and rooted at the
            // manifest's base directory.
            return WorkItemFactory.CreateRoot<IWorkItemConfigurator>(container, Context.ModuleHost.ModuleManifest.BaseDirectory);
        }

        protected override void Dispose(bool disposing)
        {
            // Nulled after disposal, so CanDispose then reports true and a repeated Dispose skips
            // this block.
            if (disposing && workItem != null)
            {
                workItem.Dispose();
                workItem = null;

            }
            base.Dispose(disposing);
        }

        // Returns true if the module can be disposed. Default implementation returns the value obtained from the root work item.
        public override bool CanDispose()
        {
            // With no root work item, either not yet initialized or already disposed, nothing
            // blocks disposal.
            if (workItem == null)
                return true;
            return workItem.CanDispose();
        }
    }
}
