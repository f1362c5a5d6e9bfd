/*
 * Declares validating an ArtifactDependencyGraph into a GraphValidationResultSet.
 */
namespace ALVATRO.ToolPattern.Dependency.Validation
{
    public interface IGraphValidator
    {
        GraphValidationResultSet Validate(ArtifactDependencyGraph graph);
    }
}
