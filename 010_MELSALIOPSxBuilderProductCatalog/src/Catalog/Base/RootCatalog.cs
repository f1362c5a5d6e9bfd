/*
 * Combines up to four nested catalogs (configuration, selection, edition and generation) behind
 * the single catalog surface of GenericCatalog. Reads such as counts, object lists, type lookups
 * and visible tables go to each assigned part in that fixed order and merge the results. Writes
 * and product lookups go only to the selection part. The parts are plain settable properties, and
 * any part left null is skipped. Initialize must run after the parts are assigned, because it
 * initializes each part and then takes the catalog family from the configuration part's last row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.Product;

using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.Interface.Catalog;


namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base
{
    public class RootCatalog : GenericCatalog, IRootCatalog
    {
        #region Attributes

        /// <summary>
        /// Key read from the last configuration row in Initialize to fill Family; it has the same
        /// name as the CatalogConfiguration property.
        /// </summary>
        public const string CATALOG_FAMILY_PROPERTY_NAME = "CatalogFamily";

        /// <summary>
        /// Nested parts; each may stay null when its file was missing or failed to load, and every
        /// member below checks for that before use.
        /// </summary>
        ICatalog _configurationCatalog;
        ICatalog _selectionCatalog;
        ICatalog _editionCatalog;
        ICatalog _generationCatalog;

        /// <summary>
        /// Set either through Family or by Initialize.
        /// </summary>
        string _catalogFamily;

        #endregion

        #region Constructors & Destructor

        public RootCatalog()
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sum of the parts' counts. For example, 3 configuration rows plus 120 selection rows,
        /// with no edition or generation part, gives 123. With no part assigned the result is 0.
        /// </summary>
        public override int ObjectCount
        {
            get
            {
                int count = 0;

                if (_configurationCatalog != null)
                {
                    count += _configurationCatalog.ObjectCount;
                }
                if (_selectionCatalog != null)
                {
                    count += _selectionCatalog.ObjectCount;
                }
                if (_editionCatalog != null)
                {
                    count += _editionCatalog.ObjectCount;
                }
                if (_generationCatalog != null)
                {
                    count += _generationCatalog.ObjectCount;
                }

                return count;
            }
        }

        /// <summary>
        /// Added objects go to the selection part, and the root itself stores nothing, so adding
        /// before Selection is set throws instead of dropping the item.
        /// </summary>
        public override void AddObject(IDynamicPropertyList item)
        {
            if (_selectionCatalog == null)
            {
                throw new InvalidOperationException("Unable to feed the catalog while the nested Selection Catalag has not been assigned.");
            }

            _selectionCatalog.AddObject(item);
        }

        public override void AddObjectList(IEnumerable<IDynamicPropertyList> items)
        {
            if (_selectionCatalog == null)
            {
                throw new InvalidOperationException("Unable to feed the catalog while the nested Selection Catalag has not been assigned.");
            }

            _selectionCatalog.AddObjectList(items);
        }

        /// <summary>
        /// Queries every assigned part with the same type and inheritance flag and appends the hits
        /// in configuration, selection, edition, generation order. foundList is never null, even
        /// when nothing matches and false is returned.
        /// </summary>
        public override bool TryGetObjectList(Type type, out IEnumerable<IDynamicPropertyList> foundList, bool checkForInheritance = true)
        {
            List<IDynamicPropertyList> internalFoundList = new List<IDynamicPropertyList>();
            IEnumerable<IDynamicPropertyList> nestedFoundList = null;

            if (_configurationCatalog != null && _configurationCatalog.TryGetObjectList(type, out nestedFoundList, checkForInheritance))
            {
                internalFoundList.AddRange(nestedFoundList);
            }
            if (_selectionCatalog != null && _selectionCatalog.TryGetObjectList(type, out nestedFoundList, checkForInheritance))
            {
                internalFoundList.AddRange(nestedFoundList);
            }
            if (_editionCatalog != null && _editionCatalog.TryGetObjectList(type, out nestedFoundList, checkForInheritance))
            {
                internalFoundList.AddRange(nestedFoundList);
            }
            if (_generationCatalog != null && _generationCatalog.TryGetObjectList(type, out nestedFoundList, checkForInheritance))
            {
                internalFoundList.AddRange(nestedFoundList);
            }

            foundList = internalFoundList;

            return internalFoundList.Count > 0;
        }

        #endregion

        #region GenericCatalog override - Accessing object

        /// <summary>
        /// Reference lookup is limited to the selection part; with no selection part, the default
        /// of TProduct (null for reference types) is returned instead of throwing.
        /// </summary>
        public override TProduct GetProductFromReference<TProduct>(string reference)
        {
            if (_selectionCatalog != null)
            {
                return _selectionCatalog.GetProductFromReference<TProduct>(reference);
            }

            return default(TProduct);
        }

        public override TProduct GetProductFromFieldName<TProduct>(string fieldName, string fieldValue)
        {
            if (_selectionCatalog == null)
            {
                return default(TProduct);
            }

            return _selectionCatalog.GetProductFromFieldName<TProduct>(fieldName, fieldValue);
        }

        /// <summary>
        /// Which parts are included is fixed when the getter runs, but Concat is deferred, so the
        /// parts' contents are only read when the result is enumerated.
        /// </summary>
        public override IEnumerable<IDynamicPropertyList> ObjectList
        {
            get
            {
                IEnumerable<IDynamicPropertyList> concatObject = new List<IDynamicPropertyList>();

                if (_configurationCatalog != null) { concatObject = concatObject.Concat(_configurationCatalog.ObjectList); }
                if (_selectionCatalog != null) { concatObject = concatObject.Concat(_selectionCatalog.ObjectList); }
                if (_editionCatalog != null) { concatObject = concatObject.Concat(_editionCatalog.ObjectList); }
                if (_generationCatalog != null) { concatObject = concatObject.Concat(_generationCatalog.ObjectList); }

                return concatObject;
            }
        }

        #endregion

        #region Automated TransferObject Default behaviour

        /// <summary>
        /// Configuration is initialized first so its rows are in place before the family is read
        /// from them.
        /// </summary>
        public override void Initialize()
        {
            // Generic default setting
            if (_configurationCatalog != null)
            {
                _configurationCatalog.Initialize();

                // Retrieve CatalogFamily from Configuration - Should be the last configuration row
                var lastRowConf = _configurationCatalog.ObjectList.LastOrDefault();
                // An empty configuration part leaves any family assigned earlier through Family
                // untouched.
                if (lastRowConf != null)
                {
                    _catalogFamily = lastRowConf.GetPropertyValue(CATALOG_FAMILY_PROPERTY_NAME);
                }
            }
            if (_selectionCatalog != null)
            {
                _selectionCatalog.Initialize();
            }
            if (_editionCatalog != null)
            {
                _editionCatalog.Initialize();
            }
            if (_generationCatalog != null)
            {
                _generationCatalog.Initialize();
            }
        }

        #endregion

        #region IRootCatalog Implementation

        public string Family
        {
            get { return _catalogFamily; }
            set { _catalogFamily = value; }
        }

        /// <summary>
        /// Assigning a part here does not initialize it, so Initialize has to be called afterwards.
        /// </summary>
        public ICatalog Configuration
        {
            get { return _configurationCatalog; }
            set { _configurationCatalog = value; }
        }

        public ICatalog Selection
        {
            get { return _selectionCatalog; }
            set { _selectionCatalog = value; }
        }

        public ICatalog Edition
        {
            get { return _editionCatalog; }
            set { _editionCatalog = value; }
        }

        public ICatalog Generation
        {
            get { return _generationCatalog; }
            set { _generationCatalog = value; }
        }

        /// <summary>
        /// A fresh list is built on every read by concatenating each part's visible tables in the
        /// fixed order. Duplicates are kept, and adding to the returned list doesn't change any
        /// part.
        /// </summary>
        public override List<string> VisibleTableList
        {
            get
            {
                List<string> visibleTableList = new List<string>();

                if (_configurationCatalog != null)
                {
                    visibleTableList = visibleTableList.Concat(_configurationCatalog.VisibleTableList).ToList();
                }
                if (_selectionCatalog != null)
                {
                    visibleTableList = visibleTableList.Concat(_selectionCatalog.VisibleTableList).ToList();
                }
                if (_editionCatalog != null)
                {
                    visibleTableList = visibleTableList.Concat(_editionCatalog.VisibleTableList).ToList();
                }
                if (_generationCatalog != null)
                {
                    visibleTableList = visibleTableList.Concat(_generationCatalog.VisibleTableList).ToList();
                }

                return visibleTableList;
            }
        }
        #endregion
    }
}
