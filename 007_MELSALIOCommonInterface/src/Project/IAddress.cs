/*
 * Postal address fields: street, town, code and country.
 */
namespace MELSALIO.Common.Interface.Project
{
    public interface IAddress
    {
        string street { get; set; }
        string Town { get; set; }
        string code { get; set; }
        string country { get; set; }
    }
}
