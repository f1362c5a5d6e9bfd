/*
 * A package that is also a package list, with a quantity, reference, user filter and wrapped item;
 * Cast returns it as a caller-chosen type.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IItemPackage : ICatalogIdentifier, IItemPackageList, IItemFamily, ICloneable
  {
    int Quantity { get; set; }
    string Reference { get; set; }
    IUserFilter Filter { get; set; }
    IDynamicPropertyList Item { get; set; }

    TType Cast<TType>();
  }
}
