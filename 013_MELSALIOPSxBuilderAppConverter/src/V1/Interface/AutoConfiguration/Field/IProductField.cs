using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding one product.
    /// </summary>
    public interface IProductField : IField<IProduct>
    {
    }
}
