// Stand-in for the Ecrion Ultrascale renderer (not served by the package registry), written for this project.
// It renders nothing: Engine.Render refuses with a NotSupportedException.
namespace Ecrion.Ultrascale
{
    /// <summary>
    /// What to render and how; the fields are set by name.
    /// </summary>
    public class RenderingParameters
    {
        public string BaseUrl;

        public DocumentTemplate Template;

        public Engine.OutputFormat OutputFormat;
    }
}
