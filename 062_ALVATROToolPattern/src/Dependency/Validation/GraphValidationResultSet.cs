namespace ALVATRO.ToolPattern.Dependency.Validation
{
    /// <summary>
    /// The results of validating an <see cref="ArtifactDependencyGraph"/>.
    /// </summary>
    public class GraphValidationResultSet
    {
    }
}
