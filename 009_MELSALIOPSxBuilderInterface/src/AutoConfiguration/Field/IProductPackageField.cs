using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding one product package.
    /// </summary>
    public interface IProductPackageField : IPackageField<IProductPackage>
    {
    }
}
