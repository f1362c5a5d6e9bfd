/*
 * Read-only event payload carrying an IProjectInformation object.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Event
{
    public interface IProjectInformationChangedEventArgs
    {
        IProjectInformation ProjectInformation { get; }
    }
}
