using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding one package: a product, given by its reference, and its quantity.
    /// </summary>
    /// <typeparam name="TPackage">Type of Product Package</typeparam>
    public interface IPackageField<TPackage> : IFieldValue<TPackage>
    {
        string Reference { get; set; }

        int Quantity { get; set; }
    }
}
