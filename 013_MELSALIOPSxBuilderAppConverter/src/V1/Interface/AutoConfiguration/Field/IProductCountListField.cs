/*
 * A field holding a sequence of IProductCount entries that also exposes ChannelCounts as a
 * read-only list.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
  public interface IProductCountListField : ICollectionField<IProductCount>, IAbstractField
  {
    IReadOnlyList<IProductCount> ChannelCounts { get; }
  }
}
