/*
 * Event data that hands listeners the project information tied to a change.
 */
using MELSALIO.Common.Interface.EventArgs;

namespace MELSALIO.Common.Interface.Project
{
    public interface IProjectInformationChangedEventArgs : IEventArgs
    {
        IProjectInformation ProjectInformation { get; }
    }
}
