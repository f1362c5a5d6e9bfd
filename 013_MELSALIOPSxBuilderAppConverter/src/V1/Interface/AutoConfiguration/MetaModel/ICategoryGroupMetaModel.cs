/*
 * Groups category definitions under one meta-model item and lists the area interface types the
 * group applies to.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel
{
  public interface ICategoryGroupMetaModel : IMetaModelItem, IScopedObject
  {
    IEnumerable<ICategoryMetaModel> CategoryDefinitions { get; }

    IEnumerable<Type> SupportedAreaModelInterfaceTypes { get; }

  }
}
