using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list of product packages.
    /// </summary>
    public interface IProductPackageSegmentListField : ISegmentListField<ISegmentField<IProductPackage>>, IAvailableProductList
    {
    }
}
