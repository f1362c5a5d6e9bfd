/*
 * Adds a settable IProjectInformation data model to the Init, Load, Save and Generate contract.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
  public interface IProjectInformationModel : IOldModel
  {
    IProjectInformation DataModel { get; set; }
  }
}
