/*
 * Contact details: email, telephone, fax and a postal address.
 */
namespace MELSALIO.Common.Interface.Project
{
    public interface IContactInformation
    {
        string Email { get; set; }
        string Telephone { get; set; }
        string Fax { get; set; }
        IAddress Address { get; set; }
    }
}
