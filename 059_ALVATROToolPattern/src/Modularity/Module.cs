using System.ComponentModel.Composition.Primitives;
using System.Linq;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Modularity
{
    // Defines a default lifespan module.
    public abstract class Module : ModuleBase
    {
        private WorkItem workItem;
        private ComposablePartCatalog extensions;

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

            // The extensions of the root work item's configuration (a sub-module's screen under its tool's extension
            // point) join the program's extension points while the module runs; the work item resolves them.
            extensions = workItem.GetInstance<IExtensibilityConfiguration>().CreateCatalog();
            workItem.GetInstance<IExtensibilityManager>().Register(extensions);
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
                if (extensions != null)
                {
                    workItem.GetInstance<IExtensibilityManager>().Unregister(extensions);
                    extensions = null;
                }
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
