namespace ALVATRO.ToolPattern.WorkItems
{
    /// <summary>
    /// Configures a work item from a given configuration file, relative to the work item's base
    /// directory.
    /// </summary>
    public class WorkItemFileConfigurator : WorkItemConfigurator
    {
        private readonly string configFileName;

        public WorkItemFileConfigurator(string configFileName)
        {
            Requires.NotNullOrEmpty(configFileName, "configFileName");

            this.configFileName = configFileName;
        }

        protected override string ConfigFileName
        {
            get { return configFileName; }
        }
    }
}
