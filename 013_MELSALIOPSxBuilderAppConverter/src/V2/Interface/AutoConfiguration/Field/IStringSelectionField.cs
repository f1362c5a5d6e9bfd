using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field whose value is one string chosen from a filtered list.
    /// </summary>
    public interface IStringSelectionField : IFilteredFieldWithSingleValue<string>
    {
    }
}
