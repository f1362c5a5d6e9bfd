using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding an integer.
    /// </summary>
    public interface IIntegerField : IFieldValue<int>
    {
    }
}
