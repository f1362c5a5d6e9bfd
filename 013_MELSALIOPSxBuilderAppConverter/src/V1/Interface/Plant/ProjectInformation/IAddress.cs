/*
 * Address for a contact, held as four settable strings.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    public interface IAddress
    {
        string street { get; set; }
        string Town { get; set; }
        string code { get; set; }
        string country { get; set; }
    }
}
