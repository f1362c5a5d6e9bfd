using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// List of channel packages.
    /// </summary>
    public interface IChannelPackageListField : IPackageListField<IChannelPackage>
    {
    }
}
