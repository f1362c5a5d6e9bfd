namespace ALVATRO.ToolPattern.Dependency.DomainModel
{
    /// <summary>
    /// Base of the dependencies kept by a dependency storage.
    /// </summary>
    public abstract class DependencyBase
    {
    }
}
