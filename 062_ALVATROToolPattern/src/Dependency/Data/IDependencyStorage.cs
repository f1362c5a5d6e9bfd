/*
 * Declares storage that exposes artifact manifests and dependencies as get-only lists, plus a
 * SaveData call.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Dependency.DomainModel;

namespace ALVATRO.ToolPattern.Dependency.Data
{
    public interface IDependencyStorage
    {
        IList<ArtifactManifestBase> ArtifactManifests { get; }

        IList<DependencyBase> Dependencies { get; }

        void SaveData();
    }
}
