/*
 * Carries changed project information; a separate type from the Model.Project interface of the
 * same name.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
  public interface IProjectInformationChangedEventArgs
  {
    IProjectInformation ProjectInformation { get; }
  }
}
