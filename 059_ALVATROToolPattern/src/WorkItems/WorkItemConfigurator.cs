namespace ALVATRO.ToolPattern.WorkItems
{
    using System.IO;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Unity.Configuration;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    /// <summary>
    /// Configures a work item's container from the "unity" section of a configuration file in the
    /// work item's base directory, then from code (<see cref="ConfigureContainer"/>).
    /// </summary>
    public class WorkItemConfigurator : IWorkItemConfigurator
    {
        /// <summary>
        /// The name of a module's work-item configuration file, looked for in the module's base
        /// directory.
        /// </summary>
        public const string DefaultConfigFileName = "WorkItem.config";

        /// <summary>
        /// Gets the name of the configuration file, relative to the work item's base directory.
        /// </summary>
        protected virtual string ConfigFileName
        {
            get { return DefaultConfigFileName; }
        }

        public void Configure(WorkItem workItem)
        {
            Requires.NotNull(workItem, "workItem");

            // A missing file, or a file without a "unity" section, leaves the container to
            // ConfigureContainer alone.
            string path = Path.Combine(workItem.BaseDirectory, ConfigFileName);
            if (File.Exists(path))
            {
                UnityConfigurationSection section = new FileConfigurationAccessor(path).GetSection<UnityConfigurationSection>("unity");
                if (section != null)
                {
                    workItem.Container.Configure(section);
                }
            }

            ConfigureContainer(workItem.Container);
        }

        /// <summary>
        /// Registers in the work item's container what the configuration file does not.
        /// </summary>
        /// <param name="container">The work item's container.</param>
        protected virtual void ConfigureContainer(IUnityContainer container)
        {
        }
    }
}
