/*
 * Extends an area with a segment count, calls to add and remove segments, and CanAddSegment and
 * CanRemoveSegment flags that callers can read before changing it.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface IDistributedAreaConfiguration : IAreaConfiguration, IAreaDefinition, IConfigurationItem, IDynamicPropertyList
{
    int SegmentCount { get; }

    bool CanAddSegment { get; }

    bool CanRemoveSegment { get; }

    void AddSegment();

    /// <summary>
    /// Takes a segment index, while RemoveLastSegment takes none.
    /// </summary>
    void RemoveSegment(int index);

    void RemoveLastSegment();
}
}
