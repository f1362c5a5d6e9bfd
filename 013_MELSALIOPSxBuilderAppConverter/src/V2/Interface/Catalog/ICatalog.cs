using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{

    /*************************************************/

    public interface ICatalog : IDynamicPropertyList
    {
        #region Properties

        /// <summary>
        /// Get and set the name of the catalog
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Get and set the family of the catalog
        /// </summary>
        string Family { get; set; }

        /// <summary>
        /// Gets the number of objects currently available in the catalog
        /// </summary>
        int ObjectCount { get; }

        /// <summary>
        /// Gets the list of all objects
        /// </summary>
        IEnumerable<IDynamicPropertyList> ObjectList { get; }

        /// <summary>
        /// Gets the list of object list based on their type.
        /// </summary>
        Dictionary<String, IEnumerable<IDynamicPropertyList>> ObjectTableAssociation { get; }

        /// <summary>
        /// Gets the list of Type that will be exposed in the Selector UI
        /// </summary>
        List<string> VisibleTableList { get; }

        #endregion

        #region Methods 

        /// <summary>
        /// Add an instance of IDynamicPropertyList to the catalog
        /// </summary>
        /// <param name="item"></param>
        void AddObject(IDynamicPropertyList item);

        /// <summary>
        /// Add a list of object to the catalog
        /// </summary>
        /// <param name="items"></param>
        void AddObjectList(IEnumerable<IDynamicPropertyList> items);

        /// <summary>
        /// Return an IEnumerable of instance of dedicated type
        /// </summary>
        /// <param name="type">The type to get</param>
        /// <param name="checkForInheritance">do we check for inheritance between the type </param>
        /// <param name="foundList"></param>
        /// <returns></returns>
        bool TryGetObjectList(Type type, out IEnumerable<IDynamicPropertyList> foundList, bool checkForInheritance = true);

        /// <summary>
        /// Get a special product from a specific catalog corresponding to a specific reference.
        /// </summary>
        /// <typeparam name="TProductType"></typeparam>
        /// <param name="reference"></param>
        /// <param name="targetCatalog">The catalog to search in, if null search in this catalog</param>
        /// <returns></returns>
        TProductType GetProductFromReference<TProductType>(string reference, ICatalog targetCatalog = null) where TProductType : IDynamicPropertyList;

        /// <summary>
        /// Get an object (not a product) from a specific catalog corresponding to a specific reference.
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="objectType">Object type, if null search in every subType</param>
        /// <returns></returns>
        IDynamicPropertyList GetObjectFromReference(string reference, string objectType = null);

        /// <summary>
        /// Finds a product whose field of the given name holds the given value; the search uses
        /// this catalog when targetCatalog is null.
        /// </summary>
        T GetProductFromFieldName<T>(string fieldName, string fieldValue, ICatalog targetCatalog = null) where T : IDynamicPropertyList;

        /// <summary>
        /// Initialize the catalog with the appropriate structure
        /// </summary>
        void Initialize();
        #endregion
    }

    /*************************************************/
}
