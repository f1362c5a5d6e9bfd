using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Product selected between segments.
    /// </summary>
    public interface IInterSegmentProductSelectionField : IProductSelectionListField
    {
    }
}
