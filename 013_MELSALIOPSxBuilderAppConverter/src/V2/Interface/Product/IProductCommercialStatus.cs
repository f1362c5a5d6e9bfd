/*
 * Holds Obsolete and NotSold flags and a replacement, given both as a settable ReplacedWith string
 * and as a get-only ReplacementProduct.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProductCommercialStatus
  {
    bool Obsolete { get; set; }

    bool NotSold { get; set; }

    string ReplacedWith { get; set; }

    IProduct ReplacementProduct { get; }
  }
}
