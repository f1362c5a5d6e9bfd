/*
 * Extends a segment configuration with a list of product counts that callers read through a
 * read-only view and add to only through AddCount.
 */
using System.Collections.Generic;

using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    public interface IProductCountListPerSegment
        : ISegmentConfiguration
        , ProductModel.IScopedObject
    {
        #region Properties

        IReadOnlyList<IProductCount> ChannelCounts { get; }

        #endregion

        #region Methods

        void AddCount(IProductCount count);

        #endregion
    }
}
