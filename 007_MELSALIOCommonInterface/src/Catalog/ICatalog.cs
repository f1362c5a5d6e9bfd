/*
 * Describes a catalog that is itself a dynamic property list. It holds property-bearing objects
 * that can be added one at a time or as a list, looked up by type, reference or field value, and
 * grouped into named tables. Each catalog element keeps a reference back to its catalog.
 */
using System;
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.Interface.Catalog
{
    public interface ICatalog : IDynamicPropertyList
    {
        string Name { get; set; }
        string Family { get; set; }
        int ObjectCount { get; }

        void AddObject(IDynamicPropertyList item);

        void AddObjectList(IEnumerable<IDynamicPropertyList> items);

        /// <summary>
        /// Try pattern: the bool result says whether foundList was set, so check it before use.
        /// checkForInheritance defaults to true.
        /// </summary>
        bool TryGetObjectList(Type type, out IEnumerable<IDynamicPropertyList> foundList, bool checkForInheritance = true);

        TProductType GetProductFromReference<TProductType>(string reference) where TProductType : IDynamicPropertyList;

        /// <summary>
        /// objectType defaults to null, so callers may search by reference alone.
        /// </summary>
        IDynamicPropertyList GetObjectFromReference(string reference, string objectType = null);

        T GetProductFromFieldName<T>(string fieldName, string fieldValue) where T : IDynamicPropertyList;

        IEnumerable<IDynamicPropertyList> ObjectList { get; }
        Dictionary<string, IEnumerable<IDynamicPropertyList>> ObjectTableAssociation { get; }
        List<string> VisibleTableList { get; }

        void Initialize();
    }

    public interface ICatalogElement : IDynamicPropertyList
    {
        ICatalog Catalog { get; set; }
    }
}
