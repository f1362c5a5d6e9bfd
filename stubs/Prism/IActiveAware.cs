// Stand-in for Prism (the outside WPF composition library), written for this project:
// the activity contract that RegionActiveAwareBehavior keeps in step with a region's active views.
using System;

namespace Prism
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
