/*
 * Base contract for per-segment settings, an index, a global channel count and a module kind
 * string, shared by both segment variants.
 */
using System;

using ProductInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    public interface ISegmentConfiguration
      : ProductInterface.IScopedObject
    {
        #region Properties

        int Index { get; set; }

        int GlobalChannelCount { get; set; }

        string GlobalModuleKind { get; set; }

        #endregion

    }
}
