using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding one package (a product and its quantity).
    /// </summary>
    public interface IPackageField<TPackage> : IFieldValue<TPackage>, IEquatable<IFieldValue<TPackage>>
    {
        string Reference { get; set; }

        int Quantity { get; set; }
    }
}
