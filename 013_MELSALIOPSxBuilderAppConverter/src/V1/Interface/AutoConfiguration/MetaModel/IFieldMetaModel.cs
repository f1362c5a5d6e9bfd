/*
 * Describes a single field: its unit, a string fallback value, the category it belongs to by key,
 * the area types it applies to and a data query. CreateField produces a new IAbstractField for it.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Enum;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel
{
  public interface IFieldMetaModel : IMetaModelItem, IScopedObject
  {
    ValueUnitEnum Unit { get; }

    string FallbackValue { get; set; }

    string ParentCategoryKey { get; }

    Type ModelInterfaceType { get; }

    Type[] AreaModelInterfaceTypes { get; }

    string DataQuery { get; }

    IAbstractField CreateField ();
  }
}
