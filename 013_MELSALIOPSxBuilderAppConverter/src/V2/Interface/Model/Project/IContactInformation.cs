/*
 * Contact details: email, telephone and fax strings plus a nested IAddress.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
    public interface IContactInformation
    {
        string Email { get; set; }
        string Telephone { get; set; }
        string Fax { get; set; }
        IAddress Address { get; set; }
    }
}
