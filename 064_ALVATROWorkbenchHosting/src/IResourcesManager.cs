using ALVATRO.ToolPattern;
using ALVATRO.Workbench.Resources.Native;

namespace ALVATRO.Workbench.Hosting
{
    /// <summary>
    /// Prepares application resources before use.
    /// </summary>
    public interface IResourcesManager
    {
        void Initialize();
    }
}
