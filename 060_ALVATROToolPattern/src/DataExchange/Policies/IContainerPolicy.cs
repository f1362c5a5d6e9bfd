namespace ALVATRO.ToolPattern.DataExchange.Policies
{
    /// <summary>
    /// A policy attached to data registered in the data container (lifetime, publishing ...).
    /// </summary>
    public interface IContainerPolicy
    {
    }
}
