/*
 * Event arguments carrying changed project information; unlike the OldEvents type of the same
 * name, it extends IEventArgs.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
  public interface IProjectInformationChangedEventArgs : IEventArgs
  {
    IProjectInformation ProjectInformation { get; }
  }
}
