/*
 * Declares a named store of scoped objects. Items are added one at a time or in batches, then
 * fetched as a list by runtime Type, or as a single object by reference or by a field name and
 * value, typed as the requested scoped-object type. The lookups take an optional target catalog,
 * and a cache can be cleared.
 */
using System;
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog
{
    public interface IGenericCatalog
    : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject
  {
        #region Properties

        string Name { get; set; }

        Int32 ObjectCount { get; }

        #endregion

        #region Methods

        void AddObject(
          MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject item
        );

        void AddObjectList(
          IEnumerable<MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject> items
        );

        /// <summary>
        /// Gives back a success flag, with the matches in the out list; checkForInheritance is true
        /// when the caller omits it.
        /// </summary>
        bool TryGetObjectList(
          Type type,
          out List<MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject> foundList,
          bool checkForInheritance = true
        );

        void ClearCache();

        /// <summary>
        /// The constraint makes the requested type a scoped object; targetCatalog is null when the
        /// caller omits it.
        /// </summary>
        ProductType_ GetProductByRef<ProductType_>(
          string reference,
          IGenericCatalog targetCatalog = null
        ) where ProductType_ : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject;

        /// <summary>
        /// Retrieves the object having a field with specified value.
        /// </summary>
        T GetProductFromFieldName<T>(
          string fieldName,
          string fieldValue,
          IGenericCatalog targetCatalog = null
        ) where T : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject;

        List<MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject> ObjectList { get; }

        #endregion
    }
}
