using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding a boolean.
    /// </summary>
    public interface IBooleanField : IFieldValue<bool>
    {
    }
}
