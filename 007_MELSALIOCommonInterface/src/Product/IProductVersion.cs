/*
 * Hardware and software versions of a product, kept as text.
 */
namespace MELSALIO.Common.Interface.Product
{
    public interface IProductVersion
    {
        string HardwareVersion { get; set; }
        string SoftwareVersion { get; set; }
    }
}
