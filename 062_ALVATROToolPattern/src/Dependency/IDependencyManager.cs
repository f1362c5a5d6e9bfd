/*
 * Declares getting and setting an ArtifactDependencyGraph, each addressed by a string path.
 */
using ALVATRO.ToolPattern.Dependency;

namespace ALVATRO.ToolPattern.Dependency
{
    public interface IDependencyManager
    {
        ArtifactDependencyGraph GetDependecyGraph(string path);

        void SetDependencyGraph(ArtifactDependencyGraph graph, string path);
    }
}
