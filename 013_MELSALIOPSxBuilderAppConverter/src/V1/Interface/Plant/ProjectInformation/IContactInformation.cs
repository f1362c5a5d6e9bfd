/*
 * Contact details: email, telephone and fax strings plus a nested IAddress.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    public interface IContactInformation
    {
        string Email { get; set; }
        string Telephone { get; set; }
        string Fax { get; set; }
        IAddress Address { get; set; }
    }
}
