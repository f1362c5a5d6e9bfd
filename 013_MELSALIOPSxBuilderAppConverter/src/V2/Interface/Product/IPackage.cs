using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  /// <summary>
  /// Packages are equatable so that duplicates can be found.
  /// </summary>
  public interface IPackage<T> : IDynamicPropertyList, IPackage, IEquatable<IPackage<T>>
  {
    T Object { get; set; }
    int Quantity { get; set; }
    string Type { get; }
  }

  /// <summary>
  /// Any package, whatever the type of its object.
  /// </summary>
  public interface IPackage
  {
  }
}
