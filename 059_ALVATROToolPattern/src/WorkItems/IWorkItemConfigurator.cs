namespace ALVATRO.ToolPattern.WorkItems
{
    using ALVATRO.ToolPattern.Configuration;

    /// <summary>
    /// Configures a root <see cref="WorkItem"/> when it is created: registers in its container the
    /// controllers it runs and the services they use.
    /// </summary>
    public interface IWorkItemConfigurator : IConfigure<WorkItem>
    {
    }
}
