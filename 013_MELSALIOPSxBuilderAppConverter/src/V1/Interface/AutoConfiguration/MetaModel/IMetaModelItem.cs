/*
 * Shared identity of the meta-model definitions: a key, a label, a description, and a settable
 * catalog reference.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel
{
  public interface IMetaModelItem : IScopedObject
  {
    string Key { get; }

    string Label { get; }

    string Description { get; }

    IGenericCatalog Catalog { get; set; }
  }
}
