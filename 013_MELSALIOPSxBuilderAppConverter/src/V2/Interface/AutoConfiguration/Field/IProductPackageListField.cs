using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// List of product packages.
    /// </summary>
    public interface IProductPackageListField : IPackageListField<IProductPackage>
    {
    }
}
