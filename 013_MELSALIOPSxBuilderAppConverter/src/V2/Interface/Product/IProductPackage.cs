/*
 * A product package that adds a get-only reference string.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProductPackage : IPackage<IProduct>
  {
    string Reference { get; }
  }
}
