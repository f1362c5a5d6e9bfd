/*
 * Contract for a component that is prepared by one Initialize call.
 */
using ALVATRO.ToolPattern;

namespace ALVATRO.Workbench.Hosting
{
    public interface IResourcesManager
    {
        void Initialize();
    }
}
