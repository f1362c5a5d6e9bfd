/*
 * A postal address held as four settable strings, mixing lowercase and capitalized member names.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
    public interface IAddress
    {
        string street { get; set; }
        string Town { get; set; }
        string code { get; set; }
        string country { get; set; }
    }
}
