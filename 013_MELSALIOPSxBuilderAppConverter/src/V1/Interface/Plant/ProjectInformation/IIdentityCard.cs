/*
 * Named party with company, organization and contact; IProjectInformation uses it for customer,
 * system integrator and document owner.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    public interface IIdentityCard
    {
        IContactInformation Contact { get; set; }
        string Name { get; set; }
        string Company { get; set; }
        string Organization { get; set; }
    }
}
