using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding one channel package.
    /// </summary>
    public interface IChannelPackageField : IPackageField<IChannelPackage>
    {
    }
}
