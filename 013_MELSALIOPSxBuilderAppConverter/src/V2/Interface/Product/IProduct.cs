/*
 * A catalog product built from the commercial status, details, version, edition, association,
 * price and IRubbishProduct interfaces. It adds a reference, family, type and long and short
 * descriptions.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProduct : IDynamicPropertyList, IProductCommercialStatus, IProductDetails, IProductVersion, IProductEdition, IProductAssociation, IProductPrice, IRubbishProduct
  {
    string Reference { get; set; }
    string Family { get; set; }
    string Type { get; set; }
    string LongDescription { get; set; }
    string ShortDescription { get; set; }
  }
}
