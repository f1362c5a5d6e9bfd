namespace ALVATRO.ToolPattern.WorkItems
{
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Creates root work items with a configurator taken from the container.
    /// </summary>
    public static class WorkItemFactory
    {
        /// <summary>
        /// Creates a root work item under <paramref name="container"/>, configured by the
        /// <typeparamref name="TConfigurator"/> the container resolves. When that is an interface or
        /// abstract type the container has no registration for, the work item is configured from
        /// its base directory's <see cref="WorkItemConfigurator.DefaultConfigFileName"/>.
        /// </summary>
        public static WorkItem CreateRoot<TConfigurator>(IUnityContainer container, string baseDirectory)
            where TConfigurator : IWorkItemConfigurator
        {
            Requires.NotNull(container, "container");

            IWorkItemConfigurator configurator;
            if ((typeof(TConfigurator).IsInterface || typeof(TConfigurator).IsAbstract)
                && !ContainerRegistrations.IsRegistered(container, typeof(TConfigurator), null))
            {
                configurator = new WorkItemConfigurator();
            }
            else
            {
                configurator = container.Resolve<TConfigurator>();
            }

            return WorkItem.CreateRoot(container, baseDirectory, configurator);
        }
    }
}
