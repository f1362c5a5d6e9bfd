using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding one channel package.
    /// </summary>
    public interface IChannelPackageField : IPackageField<IChannelPackage>
    {
    }
}
