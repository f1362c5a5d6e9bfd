/*
 * Describes an area type: its names and description, the interface its configurations implement,
 * the category groups it offers, whether it is mandatory, and minimum, maximum and segment count
 * limits. CreateArea builds a new IAreaConfiguration from this definition.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel
{
  public interface IAreaMetaModel : IScopedObject
  {
    string TypeName { get; }

    string Description { get; }

    string Label { get; }

    Type ModelInterfaceType { get; }

    IEnumerable<ICategoryGroupMetaModel> CategoryGroupDefinitions { get; }

    bool IsMandatory { get; }

    int MaximumCount { get; }
    int MinimumCount { get; }

    int MaximumSegmentCount { get; }

    string DefaultAreaName { get; }

    IAreaConfiguration CreateArea ();
  }
}
