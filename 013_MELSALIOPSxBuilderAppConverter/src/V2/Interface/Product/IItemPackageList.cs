/*
 * A cloneable list of item packages, read as a sequence and changed through Clear, AddPackage,
 * RemovePackage and RemoveEmptyReference.
 */
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IItemPackageList : ICloneable
  {
    IEnumerable<IItemPackage> Items { get; }

    void Clear();
    void AddPackage(IItemPackage package);
    void RemovePackage(IItemPackage package);
    void RemoveEmptyReference();
  }
}
