using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Field holding a long string.
    /// </summary>
    public interface ILargeStringField : IStringField
    {
    }
}
