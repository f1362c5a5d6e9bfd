/*
 * Identifies a party by name, company and organization, together with its contact information.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
  public interface IIdentityCard
  {
    IContactInformation Contact { get; set; }
    string Name { get; set; }
    string Company { get; set; }
    string Organization { get; set; }
  }
}
