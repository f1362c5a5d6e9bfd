namespace ALVATRO.ToolPattern.Dependency
{
    /// <summary>
    /// The dependency graph of artifacts read and written by an <see cref="IDependencyManager"/>.
    /// </summary>
    public class ArtifactDependencyGraph
    {
    }
}
