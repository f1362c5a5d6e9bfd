/*
 * Presents up to four nested catalogs (configuration, selection, edition and generation), each
 * assigned through a property, as one catalog. Reads such as counts, object lists, type lookups
 * and visible tables merge the results of every assigned nested catalog in that fixed order and
 * skip unassigned ones. Adding objects and looking up products go only to the selection catalog.
 * Adding throws when no selection catalog is assigned, while lookups return the default value.
 * Initialize should run after the nested catalogs are assigned, and it also takes the catalog
 * family from the configuration catalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation
{
    public class RootCatalog : GenericCatalog, Interface.Catalog.IRootCatalog
    {
        /// <summary>
        /// Name of the property read from the last configuration object during Initialize to fill
        /// the catalog family.
        /// </summary>
        public const string CATALOG_FAMILY_PROPERTY_NAME = "CatalogFamily";

        /// <summary>
        /// Each nested catalog stays null until its property setter assigns it, and every
        /// aggregating member treats null as "skip this catalog".
        /// </summary>
        private Interface.Catalog.ICatalog _configurationCatalog;
        private Interface.Catalog.ICatalog _selectionCatalog;
        private Interface.Catalog.ICatalog _editionCatalog;
        private Interface.Catalog.ICatalog _generationCatalog;
        /// <summary>
        /// Set through the Family setter or by Initialize, which overwrites it only when the
        /// configuration catalog holds at least one object.
        /// </summary>
        private String _catalogFamily;

        public RootCatalog()
        {
        }

        #region public overrides properties

        /// <summary>
        /// Recomputed on every read as the sum over the assigned nested catalogs, e.g. 3
        /// configuration objects plus 10 selection objects with the other two unassigned gives 13.
        /// </summary>
        public override int ObjectCount
        {
            get
            {
                int res = 0;
                if (_configurationCatalog != null)
                    res += _configurationCatalog.ObjectCount;
                if (_selectionCatalog != null)
                    res += _selectionCatalog.ObjectCount;
                if (_editionCatalog != null)
                    res += _editionCatalog.ObjectCount;
                if (_generationCatalog != null)
                    res += _generationCatalog.ObjectCount;
                return res;
            }
        }

        #endregion

        #region public overrides methods

        /// <summary>
        /// Every added object lands in the selection catalog, so Selection must be assigned before
        /// feeding or an InvalidOperationException is thrown.
        /// </summary>
        public override void AddObject(Interface.Product.IDynamicPropertyList item)
        {
            if (_selectionCatalog == null)
                throw new InvalidOperationException("Unable to feed the catalog while the nested Selection Catalag has not been assigned.");

            _selectionCatalog.AddObject(item);
        }

        /// <summary>
        /// Same precondition as AddObject: the whole sequence is handed to the selection catalog
        /// unchanged.
        /// </summary>
        public override void AddObjectList(IEnumerable<Interface.Product.IDynamicPropertyList> items)
        {
            if (_selectionCatalog == null)
                throw new InvalidOperationException("Unable to feed the catalog while the nested Selection Catalag has not been assigned.");

            _selectionCatalog.AddObjectList(items);
        }

        /// <summary>
        /// Merges matches from every assigned nested catalog in the order configuration, selection,
        /// edition, generation, without removing duplicates. foundList is never null: it is an
        /// empty list when nothing matches, and the method returns true only when the merged list
        /// has at least one item.
        /// </summary>
        public override bool TryGetObjectList(Type type, out IEnumerable<Interface.Product.IDynamicPropertyList> foundList, bool checkForInheritance = true)
        {
            List<Interface.Product.IDynamicPropertyList> potentialList = new List<Interface.Product.IDynamicPropertyList>();
            // Reused as the out target for each nested call, and its contents are added only when
            // that call returned true.
            IEnumerable<Interface.Product.IDynamicPropertyList> tempObjectList = null;

            if (_configurationCatalog != null)
                if (_configurationCatalog.TryGetObjectList(type, out tempObjectList, checkForInheritance))
                    potentialList.AddRange(tempObjectList);

            if (_selectionCatalog != null)
                if (_selectionCatalog.TryGetObjectList(type, out tempObjectList, checkForInheritance))
                    potentialList.AddRange(tempObjectList);

            if (_editionCatalog != null)
                if (_editionCatalog.TryGetObjectList(type, out tempObjectList, checkForInheritance))
                    potentialList.AddRange(tempObjectList);

            if (_generationCatalog != null)
                if (_generationCatalog.TryGetObjectList(type, out tempObjectList, checkForInheritance))
                    potentialList.AddRange(tempObjectList);

            foundList = potentialList;
            return potentialList.Count > 0;
        }

        /// <summary>
        /// Only the selection catalog is searched, and when it is unassigned the result is
        /// default(TProduct), which is null for reference types.
        /// </summary>
        public override TProduct GetProductFromReference<TProduct>(string reference, Interface.Catalog.ICatalog targetCatalog = null)
        {
            if (_selectionCatalog != null)
            {
                return _selectionCatalog.GetProductFromReference<TProduct>(reference, targetCatalog);
            }
            return default(TProduct);
        }

        /// <summary>
        /// Same routing as GetProductFromReference: selection catalog only, default(TProduct) when
        /// it is unassigned.
        /// </summary>
        public override TProduct GetProductFromFieldName<TProduct>(string fieldName, string fieldValue, Interface.Catalog.ICatalog targetCatalog = null)
        {
            return _selectionCatalog == null ? default(TProduct) : _selectionCatalog.GetProductFromFieldName<TProduct>(fieldName, fieldValue, targetCatalog);
        }

        /// <summary>
        /// Which nested catalogs take part is decided when the getter runs, but Concat is deferred,
        /// so their objects are read only when the result is enumerated.
        /// </summary>
        public override IEnumerable<Interface.Product.IDynamicPropertyList> ObjectList
        {
            get
            {
                IEnumerable<Interface.Product.IDynamicPropertyList> returnedList = new List<Interface.Product.IDynamicPropertyList>();
                if (_configurationCatalog != null)
                    returnedList = returnedList.Concat(_configurationCatalog.ObjectList);
                if (_selectionCatalog != null)
                    returnedList = returnedList.Concat(_selectionCatalog.ObjectList);
                if (_editionCatalog != null)
                    returnedList = returnedList.Concat(_editionCatalog.ObjectList);
                if (_generationCatalog != null)
                    returnedList = returnedList.Concat(_generationCatalog.ObjectList);
                return returnedList;
            }
        }

        /// <summary>
        /// The configuration catalog is initialized first so that its objects are loaded before the
        /// family is read from them.
        /// </summary>
        public override void Initialize()
        {
            if (_configurationCatalog != null)
            {
                _configurationCatalog.Initialize();

                // The last configuration object decides the family, e.g. with two configuration
                // objects the value comes from the second one.
                var defaultCatalogFamilyStorage = _configurationCatalog.ObjectList.LastOrDefault();
                if (defaultCatalogFamilyStorage != null)
                {
                    _catalogFamily = defaultCatalogFamilyStorage.GetPropertyValue(CATALOG_FAMILY_PROPERTY_NAME);
                }
            }
            if (_selectionCatalog != null)
                _selectionCatalog.Initialize();

            if (_editionCatalog != null)
                _editionCatalog.Initialize();

            if (_generationCatalog != null)
                _generationCatalog.Initialize();
        }

        #endregion

        #region IRootCatalog

        public Interface.Catalog.ICatalog Configuration
        {
            get
            {
                return _configurationCatalog;
            }
            set
            {
                _configurationCatalog = value;
            }
        }
        /// <summary>
        /// A value set here is replaced by a later Initialize whenever the configuration catalog
        /// holds objects.
        /// </summary>
        public String Family
        {
            get
            {
                return _catalogFamily;
            }
            set
            {
                _catalogFamily = value;
            }
        }

        public Interface.Catalog.ICatalog Selection
        {
            get
            {
                return _selectionCatalog;
            }
            set
            {
                _selectionCatalog = value;
            }
        }

        public Interface.Catalog.ICatalog Edition
        {
            get
            {
                return _editionCatalog;
            }
            set
            {
                _editionCatalog = value;
            }
        }

        public Interface.Catalog.ICatalog Generation
        {
            get
            {
                return _generationCatalog;
            }
            set
            {
                _generationCatalog = value;
            }
        }

        /// <summary>
        /// Builds a new list on each read by concatenating the nested lists in the usual catalog
        /// order, and keeps repeated table names.
        /// </summary>
        public override List<string> VisibleTableList
        {
            get
            {
                var visibles = new List<string>();
                if (_configurationCatalog != null)
                    visibles = visibles.Concat(_configurationCatalog.VisibleTableList).ToList();
                if (_selectionCatalog != null)
                    visibles = visibles.Concat(_selectionCatalog.VisibleTableList).ToList();
                if (_editionCatalog != null)
                    visibles = visibles.Concat(_editionCatalog.VisibleTableList).ToList();
                if (_generationCatalog != null)
                    visibles = visibles.Concat(_generationCatalog.VisibleTableList).ToList();
                return visibles;
            }
        }

        #endregion

    }
}
