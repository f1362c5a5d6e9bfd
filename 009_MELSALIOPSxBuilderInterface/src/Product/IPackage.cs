/*
 * A generic package holding a quantity of one object, with equality against other IPackage<T>;
 * IProductPackage fixes T to IProduct and adds a Reference.
 */
using System;
using MELSALIO.Common.Interface.Product;
using System.Windows.Markup;

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface IPackage<T> : IDynamicPropertyList, IPackage, IEquatable<IPackage<T>>
    {
        T Object { get; set; }
        int Quantity { get; set; }

        string Type { get; }
    }

    public interface IProductPackage : IPackage<IProduct>
    {
        string Reference { get; }
    }
}
