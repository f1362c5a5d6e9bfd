/*
 * Identity of a person: name, company, organization and contact details.
 */
namespace MELSALIO.Common.Interface.Project
{
    public interface IIdentityCard
    {
        IContactInformation Contact { get; set; }
        string Name { get; set; }
        string Company { get; set; }
        string Organization { get; set; }
    }
}
