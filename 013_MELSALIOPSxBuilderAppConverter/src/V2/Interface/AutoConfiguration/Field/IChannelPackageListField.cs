using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// List of channel packages.
    /// </summary>
    public interface IChannelPackageListField : IPackageListField<IChannelPackage>
    {
    }
}
