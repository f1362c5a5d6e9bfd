/*
 * Holds a product's hardware and software version strings.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProductVersion
  {
    string HardwareVersion { get; set; }
    string SoftwareVersion { get; set; }
  }
}
