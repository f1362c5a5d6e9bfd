using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// List of product packages.
    /// </summary>
    public interface IProductPackageListField : IPackageListField<IProductPackage>
    {
    }
}
