/*
 * A read-only view of packages whose contents change only through AddPackage, RemovePackage,
 * RemoveEmptyReference and Clear.
 */
using System;
using System.Collections.Generic;
namespace MELSALIO.PSxBuilder.Interface.Product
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
