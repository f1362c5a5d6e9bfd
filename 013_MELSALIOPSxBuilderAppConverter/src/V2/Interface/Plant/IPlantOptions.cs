/*
 * Holds one load option, a settable flag for importing project profiles into the user workspace.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IPlantOptions
  {
    bool ImportProjectProfilesInUserWorkspace { get; set; }
  }
}
