namespace ALVATRO.ToolPattern.Dependency.DomainModel
{
    /// <summary>
    /// Base of the artifact manifests kept by a dependency storage.
    /// </summary>
    public abstract class ArtifactManifestBase
    {
    }
}
