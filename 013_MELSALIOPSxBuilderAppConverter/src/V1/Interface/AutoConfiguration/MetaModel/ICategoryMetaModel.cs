/*
 * Describes a category: the group it belongs to by key, its unit text, supported CPU families and
 * area interface types, its display order, and the field definitions it contains.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel
{
  public interface ICategoryMetaModel : IMetaModelItem, IScopedObject
  {
    string ParentCategoryGroupKey { get; }

    string Unit { get; set; }

    Type ModelInterfaceType { get; }

    string[] SupportedCPUFamilies { get; set; }

    int DisplayOrder { get; }

    IEnumerable<Type> SupportedAreaModelInterfaceTypes { get; }

    IEnumerable<IFieldMetaModel> FieldDefinitions { get; }
  }
}
