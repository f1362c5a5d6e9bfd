// Stand-in for the Ecrion Ultrascale renderer (not served by the package registry), written for this project.
// It renders nothing: Engine.Render refuses with a NotSupportedException.
namespace Ecrion.Ultrascale
{
    /// <summary>
    /// Engine-wide settings.
    /// </summary>
    public static class Settings
    {
        public static string LicenseKey { get; set; }
    }
}
