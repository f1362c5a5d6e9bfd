/*
 * Holds catalog objects grouped by runtime type and answers lookups by building text queries such
 * as "Get Foo list WHERE Reference = R1" and running them through one shared static Engine. Each
 * query is passed along with the catalog and a ContextBundle. Reference lookups are cached per
 * requested type and reference under a lock. Obsolete products that have a ReplacementProduct are
 * swapped for that replacement before being returned. Profile checks combine an obsolete-product
 * query with the ListMandatory rules found on each item, and GetErrorList turns the failures into
 * "- " prefixed messages. The static constructor builds the meta-model query templates and obtains
 * the Engine instance before any member runs.
 */
using Ancestry.Daisy.Program;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation
{
    /// <summary>
    /// Derives from DynamicPropertyList, so the catalog itself carries dynamic properties. Objects
    /// are stored in _objects keyed by their exact runtime type. TryGetObjectList and ObjectList
    /// read them back, either by type (optionally including subtypes) or as one flat list.
    /// </summary>
    public class GenericCatalog : DynamicPropertyList, ICatalog
    {
        #region Constants

        // VALIDATION MESSAGES

        public const string REQUIRE_TEXT = "Requires : {0}";
        /// <summary>
        /// GetErrorList fills {0} with a product Reference taken from the obsolete list that
        /// CheckProfile builds.
        /// </summary>
        public const string OBSOLETE_TEXT = "{0} is obsolete. Please, select another product";
        public const string NOT_AVAILABLE_TEXT = "{0} is not available for this selection. Please, remove it from your selection.";

        /// <summary>
        /// The query templates further down spell these words out inline, so changing a keyword
        /// constant does not change those templates; only FilterByCategoryList uses INCLUDE_KEYWORD
        /// directly.
        /// </summary>
        public const string GET_KEYWORD = "Get";
        public const string REQUIRE_KEYWORD = "Require";
        public const string FILTER_KEYWORD = "Filter";
        public const string NOTHING_KEYWORD = "Nothing";
        public const string INCLUDE_KEYWORD = "Include";
        public const string OBSOLETE_KEYWORD = "obsolete";
        public const string WHERE_KEYWORD = "WHERE";
        public const string AND_KEYWORD = "AND";
        public const string COMPOSED_KEYWORD = "Composed";
        public const string LIST_KEYWORD = "list";
        public const string CONTAINS_KEYWORD = "CONTAINS";

        public const string SPACE = " ";
        public const string EQUALS = "=";

        /// <summary>
        /// Property read from selected products to write the "Reference &lt;&gt; x" exclusions, and
        /// compared when obsolete products are removed in GetProductsFromFieldName.
        /// </summary>
        public const string REFERENCE_IDENTIFIER = "Reference";
        public const string PROPERTY_DEVICE_FAMILY = "Family";
        public const string PROPERTY_SUPPORTS_M340 = "SupportsM340";
        public const string PROPERTY_SUPPORTS_M580 = "SupportsM580";

        public const string PROPERTY_RUGGEDIZED_REFERENCE = "RuggedizedReference";

        public const string CATALOG_SCOPE = "CATALOG_SCOPE";

        public const string FULL = "Full";

        public const string INCLUDE_QUERY_BEING_PROCEED = "INCLUDE_QUERY_BEING_PROCEED";

        public const string INCLUDED_WHEN_REQUIRED = "__IWR__";

        /// <summary>
        /// Context key under which the target item package or sub-profile is handed to the engine.
        /// </summary>
        public const string SELECTED_PROFILE_IDENTIFIER = "Profile";

        /// <summary>
        /// Context key under which FilterByCategoryList hands the user filter to the engine.
        /// </summary>
        public const string CATEGORY_FILTER_CONTEXT_NAME_IDENTIFIER = "CategoryFilter";

        /// <summary>
        /// Taken from the interface type names when the type is initialised, so the table names in
        /// the meta-model queries follow those interfaces.
        /// </summary>
        public static readonly string IDENTIFIER_PRODUCT = typeof(IProduct).Name;
        public static readonly string IDENTIFIER_MXX_MODULE = typeof(IMXXModule).Name;
        public static readonly string IDENTIFIER_STB_MODULE = typeof(ISTBModule).Name;

        public static readonly string IDENTIFIER_AREA_META_MODEL = typeof(IAreaDefinition).Name;
        public static readonly string IDENTIFIER_CATEGORY_GROUP_META_MODEL = typeof(ICategoryGroupDefinition).Name;
        public static readonly string IDENTIFIER_CATEGORY_META_MODEL = typeof(ICategoryDefinition).Name;
        public static readonly string IDENTIFIER_FIELD_META_MODEL = typeof(IFieldDefinition).Name;
        public static readonly string IDENTIFIER_FIELD_ASSOCIATION = typeof(IFieldAssociation).Name;

        public static readonly string IDENTIFIER_KEY = "Key";

        public static readonly string IDENTIFIER_TYPE_NAME = "TypeName";

        public static readonly string IDENTIFIER_PARENT_CATEGORY_GROUP_KEY = "ParentCategoryGroupKey";

        public static readonly string IDENTIFIER_PARENT_CATEGORY_KEY = "ParentCategoryKey";

        public static readonly string IDENTIFIER_AREA_MODEL_INTERFACE_TYPES = "AreaModelInterfaceTypes";

        public static readonly string IDENTIFIER_TYPE = "Type";

        /// <summary>
        /// Assigned in the static constructor rather than declared const, because they concatenate
        /// static readonly names, which a const expression cannot reference.
        /// </summary>
        public static readonly string GET_ALL_FIELD_ASSOCIATIONS;
        public static readonly string GET_ALL_AREA_META_MODEL;
        public static readonly string GET_AREA_META_MODEL_FROM_TYPE_NAME;
        public static readonly string GET_ALL_CATEGORY_GROUP_META_MODEL;
        public static readonly string GET_CATEGORY_GROUP_META_MODEL_FROM;
        public static readonly string GET_ALL_CATEGORY_META_MODEL;
        public static readonly string GET_CATEGORY_META_MODEL_FROM_TYPE_KEY;
        public static readonly string GET_CATEGORY_META_MODEL_FROM_PARENT;
        public static readonly string GET_ALL_FIELD_META_MODEL;
        public static readonly string GET_FIELD_META_MODEL_FROM_KEY_AND_PARENT;
        public static readonly string GET_FIELD_META_MODEL_FROM_KEY_AND_PARENT_AND_AREA;
        public static readonly string GET_CATEGORY_META_MODELS_FROM_PARENT;

        //FIELD -> ASSOCIATION
        public const string LIST_MANDATORY_KEYWORD = "ListMandatory";
        /// <summary>
        /// Used as a prefix: FilterByCategoryList reads the property named ListAvailable plus the
        /// class name, for example "ListAvailableFoo".
        /// </summary>
        public const string LIST_AVAILABLE_KEYWORD = "ListAvailable";

        /// <summary>
        /// Tab and newline lay out composed queries. FilterByCategoryList indents a whole block by
        /// replacing every newline with a newline followed by a tab.
        /// </summary>
        public const string TAB = "\t";
        public const string CARRIAGE_RETURN = "\n";
        public const string IN_KEYWORD = "IN";
        public const string OPENING_PARENTHESIS = "(";
        public const string CLOSING_PARENTHESIS = ")";
        public const string SEMICOLON = ";";
        public const string DASH = "-";

        public const string PARAM_0 = "{0}";
        public const string PARAM_1 = "{1}";
        public const string PARAM_2 = "{2}";

        /// <summary>
        /// Header that FilterByCategoryList prepends; for class Foo it becomes "Composed Foo"
        /// followed by a newline and a tab.
        /// </summary>
        public const string COMPOSED_QUERY = "Composed {0}" + CARRIAGE_RETURN + TAB;
        public const string COMPOSED_WITH_INCLUDE_QUERY = "Composed {0}" + CARRIAGE_RETURN + TAB + "Include ";

        /// <summary>
        /// string.Format(GET_PRODUCT_BY_REF_QUERY, "Foo", "R1") gives "Get Foo list WHERE Reference
        /// = R1". The reference is inserted exactly as given, without quoting.
        /// </summary>
        public const string GET_LIST_OF_PRODUCTS_QUERY = "Get {0} list";
        public const string GET_PRODUCT_BY_REF_QUERY = "Get {0} list WHERE Reference = {1}";

        /// <summary>
        /// Example: ("Foo", "Family", "X") gives "Get Foo list WHERE Family = X".
        /// </summary>
        public const string GET_PRODUCT_WHERE_FIELD_EQUALS_QUERY = "Get {0} list WHERE {1} = {2}";

        public const string GETPRODUCTBYREFMETHODNAME = "GetProductByRef";

        //MODULES

        public const string GATEWAY = "Gateway";

        //MXX

        public const string MXX_MODULE_INPUT = "INPUT_MODULE";
        public const string MXX_MODULE_OUTPUT = "OUTPUT_MODULE";
        public const string MXX_MODULE_DIGITAL = "DIGITAL_MODULE";
        public const string MXX_MODULE_ANALOGIC = "ANALOGCIC_MODULE";

        //STB

        public const string STB_MODULE_DIGITAL_INPUT = "DIGITAL_INPUT";
        public const string STB_MODULE_DIGITAL_OUTPUT = "DIGITAL_OUTPUT";
        public const string STB_MODULE_ANALOG_INPUT = "ANALOG_INPUT";
        public const string STB_MODULE_ANALOG_OUTPUT = "ANALOG_OUTPUT";

        /// <summary>
        /// Runs once, before the first access to the type. For example,
        /// GET_FIELD_META_MODEL_FROM_KEY_AND_PARENT becomes "Get IFieldDefinition list WHERE Key =
        /// {0} AND ParentCategoryKey = {1}", ready for string.Format.
        /// </summary>
        static GenericCatalog()
        {
            GET_ALL_FIELD_ASSOCIATIONS = "Get " + IDENTIFIER_FIELD_ASSOCIATION + " list";

            GET_ALL_AREA_META_MODEL = "Get " + IDENTIFIER_AREA_META_MODEL + " list";
            GET_AREA_META_MODEL_FROM_TYPE_NAME = "Get " + IDENTIFIER_AREA_META_MODEL + " list WHERE " + IDENTIFIER_TYPE_NAME + " = {0}";

            GET_ALL_CATEGORY_GROUP_META_MODEL = "Get " + IDENTIFIER_CATEGORY_GROUP_META_MODEL + " list";
            GET_CATEGORY_GROUP_META_MODEL_FROM = "Get " + IDENTIFIER_CATEGORY_GROUP_META_MODEL + " list WHERE " + IDENTIFIER_KEY + " = {0}";

            GET_ALL_CATEGORY_META_MODEL = "Get " + IDENTIFIER_CATEGORY_META_MODEL + " list";
            GET_CATEGORY_META_MODEL_FROM_TYPE_KEY = "Get " + IDENTIFIER_CATEGORY_META_MODEL + " list WHERE " + IDENTIFIER_KEY + " = {0}";
            GET_CATEGORY_META_MODEL_FROM_PARENT = "Get " + IDENTIFIER_CATEGORY_META_MODEL + " list WHERE " + IDENTIFIER_PARENT_CATEGORY_GROUP_KEY + " = {0}";

            GET_ALL_FIELD_META_MODEL = "Get " + IDENTIFIER_FIELD_META_MODEL + " list";
            GET_FIELD_META_MODEL_FROM_KEY_AND_PARENT = "Get " + IDENTIFIER_FIELD_META_MODEL + " list WHERE " + IDENTIFIER_KEY + " = {0} AND " + IDENTIFIER_PARENT_CATEGORY_KEY + " = {1}";
            GET_FIELD_META_MODEL_FROM_KEY_AND_PARENT_AND_AREA = "Get " + IDENTIFIER_FIELD_META_MODEL + " list WHERE " + IDENTIFIER_KEY + " = {0} AND " + IDENTIFIER_PARENT_CATEGORY_KEY + " = {1} AND " + IDENTIFIER_AREA_MODEL_INTERFACE_TYPES + " CONTAINS {2}";

            GET_CATEGORY_META_MODELS_FROM_PARENT = "Get " + IDENTIFIER_FIELD_META_MODEL + " list WHERE " + IDENTIFIER_PARENT_CATEGORY_KEY + " = {0}";

            // The engine is static readonly, so it can only be set here; every catalog instance
            // shares it.
            Engine = Engine.GetInstance();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the two readonly collections are created here; _objects and _cachedObjects come
        /// from their field initialisers.
        /// </summary>
        public GenericCatalog()
        {
            _visibleTableList = new List<string>();

            _objectTableAssociation = new Dictionary<string, IEnumerable<IDynamicPropertyList>>();
        }

        /// <summary>
        /// Check if criteria is compliant with targetted object in profile. <br/>
        /// For example, an already selected device has to be removed from results. <br/>
        /// All criteria must to be respected. <br/>
        /// </summary> 
        public virtual IRuleResult FilterByCategoryList<T>(IUserFilter filter, IProfile profile, IItemPackage targetItemPackage, string expectedClassName = null, bool excludeSelectedProduct = true)
        {
            // Compared against the default class name when no expectedClassName is given.
            var isInheritedProduct = targetItemPackage != null && targetItemPackage.Item.GetType().Name != (expectedClassName ?? typeof(T).Name);

            // The query grows in stages: "Get Class list", then one line per filter category, then
            // one "Reference <> x" line per already-selected item. When ListAvailable rules were
            // found, the whole text is wrapped as "Composed Class / Include ..." with the rules
            // appended. Any exception inside the try yields a RuleResult with Result false. The
            // isInheritedProduct flag above is computed before the try.
            try
            {
                // Defaulted only after isInheritedProduct was computed; both end up comparing
                // against typeof(T).Name.
                if (expectedClassName == null) expectedClassName = typeof(T).Name;

                var query = string.Empty;

                query = string.Format(GET_LIST_OF_PRODUCTS_QUERY, expectedClassName);

                // A null filter becomes an empty UserFilter, so the engine context always receives
                // a filter object.
                if (filter == null) filter = new UserFilter();

                string criteriaList = null;

                // Empty when the filter has no categories. The exclusion loop below checks this to
                // decide whether to write AND.
                criteriaList = FormatCriteriaList(filter);

                query += criteriaList;

                List<string> requireList = new List<string>();

                if (targetItemPackage != null)
                {
                    // The children's items come first and the package's own item last. For
                    // children A and B with package item P, the order is A, B, P.
                    var packageItems = targetItemPackage.Items.Select(p => p.Item).Concat(new[] { targetItemPackage.Item });

                    if (packageItems != null && packageItems.Count() > 0)
                    {

                        // Every rule except the one taken from the last item gets a trailing
                        // newline, so the aggregated rules end up one per line.
                        var lastItem = packageItems.Last();

                        foreach (var selectedProduct in packageItems)
                        {
                            IPropertyUsage requireProperty = null;

                            if (selectedProduct.PropertyList != null)
                            {
                                requireProperty = selectedProduct.PropertyList.FirstOrDefault(
                                    prop => prop.Name == $"{LIST_AVAILABLE_KEYWORD}{expectedClassName}");
                            }

                            // Properties flagged IncludedWhenRequired, and empty values, are
                            // skipped.
                            if (requireProperty != null && !string.IsNullOrEmpty(requireProperty.Value) &&
                                !requireProperty.IncludedWhenRequired)
                            {
                                // The property text is turned into a filter rule by the engine
                                // before it is collected.
                                var require = Engine.PrepareRule(requireProperty.Value,
                                    RuleEngine.Engine.FILTER_STATEMENT);
                                if (selectedProduct != lastItem) require += CARRIAGE_RETURN;

                                // Duplicates are dropped by exact string match, and that match
                                // includes any trailing newline.
                                if (!requireList.Contains(require)) requireList.Add(require);
                            }

                        }
                    }
                }

                // Items to exclude: the package's children when the target is an inherited
                // product, otherwise the whole profile's items, or nothing when there is no
                // profile.
                IEnumerable<IDynamicPropertyList> selectedProducts = null;
                if (excludeSelectedProduct)
                {
                    if (isInheritedProduct)
                    {
                        selectedProducts = targetItemPackage.Items.Select(p => p.Item);
                    }
                    else if (profile != null)
                    {
                        selectedProducts = profile.Items.Select(p => p.Item);
                    }

                    if (selectedProducts != null && selectedProducts.Count() > 0)
                    {
                        foreach (var selectedProduct in selectedProducts)
                        {
                            // Each exclusion goes on its own indented line. AND is written only
                            // when category criteria were added before it.
                            query += CARRIAGE_RETURN + TAB;

                            if (!string.IsNullOrEmpty(criteriaList)) query += RuleEngine.Engine.AND_STATEMENT + SPACE;
                            // Falls back to the Name property when Reference is null. For example,
                            // "Reference <> R1".
                            query += $"{REFERENCE_IDENTIFIER} <> {selectedProduct.GetPropertyValue(REFERENCE_IDENTIFIER) ?? selectedProduct.GetPropertyValue(@"Name")}";
                        }
                    }
                }

                // An inherited product that has no ListAvailable rule fails immediately, without
                // running any query.
                if (isInheritedProduct && !requireList.Any()) return new RuleResult() { Result = false };
                
                if (requireList.Count > 0)
                {

                    // Aggregate is called only on a non-empty list, so it cannot throw for lack of
                    // elements.
                    query += CARRIAGE_RETURN
                            + requireList.Aggregate((prev, next) => prev + next);

                    // Adds one more tab to every line, including criteria and exclusions, so the
                    // whole body nests under Include.
                    query = query.Replace(CARRIAGE_RETURN, CARRIAGE_RETURN + TAB);

                    // The format string has no placeholder, so the class name is ignored and the
                    // result is just "Include ". The final text looks like "Composed
                    // Foo\n\tInclude Get Foo list\n\t\t...".
                    query = string.Format(INCLUDE_KEYWORD + SPACE, expectedClassName) + query;
                    query = string.Format(COMPOSED_QUERY, expectedClassName) + query;

                }

                var contextBundle = new ContextBundle();
                contextBundle.Add(SELECTED_PROFILE_IDENTIFIER, targetItemPackage);
                contextBundle.Add(CATEGORY_FILTER_CONTEXT_NAME_IDENTIFIER, filter);

                return Engine.Execute(query, this, contextBundle);
            }
            catch
            {
                return new RuleResult() { Result = false };
            }


        }

        /// <summary>
        /// Runs an empty query with the sub-profile in the context. Any exception returns a default
        /// RuleResult.
        /// </summary>
        public virtual IRuleResult GetRecommendedProducts(IItemPackage subProfile)
        {
            try
            {
                var query = string.Empty;

                var contextBundle = new ContextBundle();
                contextBundle.Add(SELECTED_PROFILE_IDENTIFIER, subProfile);

                return Engine.Execute(query, this, contextBundle);
            }
            catch
            {
                return new RuleResult();
            }
        }

        /// <summary>
        /// Passes only when the obsolete query reports nothing and every mandatory rule holds.
        /// ErrorList is created only on failure, so on success it is left as the default. Any
        /// exception returns a default ProfileCheckRuleResult.
        /// </summary>
        public virtual ProfileCheckRuleResult CheckProfile(IItemPackage subProfile)
        {
            try
            {
                var obsoluteCheck = CheckForObsoleteProductsInProfile(subProfile);

                var mandatoryResult = CheckMandatoryProducts(subProfile);

                var result = new ProfileCheckRuleResult();
                // A true result from the obsolete check means obsolete products were found, hence
                // the negation.
                result.Result = !obsoluteCheck.Result && mandatoryResult.Result;

                if (!result.Result) result.ErrorList = new Dictionary<CatalogErrorTypeListEnum, List<string>>();

                // ErrorList exists at this point, because a true obsolete result has already made
                // result.Result false.
                if (obsoluteCheck.Result) result.ErrorList.Add(CatalogErrorTypeListEnum.Obsolete, new List<string>(obsoluteCheck.ProductList.Select(p => ((IProduct)p).Reference)));
                if (!mandatoryResult.Result) result.ErrorList.Add(CatalogErrorTypeListEnum.Mandatory, new List<string>(mandatoryResult.NotRespectedRules));

                return result;
            }
            catch
            {
                return new ProfileCheckRuleResult();
            }
        }

        /// <summary>
        /// Empty references give null. Without objectType the lookup is done as
        /// IDynamicPropertyList, an interface, so it queries the "Full" table. Otherwise the type
        /// name is resolved through TypeHelper.FindType.
        /// </summary>
        public virtual IDynamicPropertyList GetObjectFromReference(string reference, string objectType = null)
        {
            if (string.IsNullOrEmpty(reference)) return null;

            if (objectType == null) return GetProductFromReference<IDynamicPropertyList>(reference);

            return GetProductFromReference(reference, TypeHelper.FindType(objectType));
        }

        /// <summary>
        /// Order of steps: check the cache, run the query, prefer an exact type match over a
        /// subclass or interface match, cache what was found, then swap obsolete products for their
        /// replacement.
        /// </summary>
        public virtual IDynamicPropertyList GetProductFromReference(string reference, Type objectType, ICatalog targetCatalog = null)
        {
            Debug.Assert(objectType != null);

            if (string.IsNullOrEmpty(reference)) return null;

            // Interfaces cannot be queried by name, so they target the "Full" table; concrete
            // classes use their own class name.
            string objectTypeName = "Full";
            if (!objectType.IsInterface) objectTypeName = objectType.Name;

            IDynamicPropertyList product = null;
            // The key pairs the requested type with the reference, for example "IProduct:R1". The
            // same reference requested under different types is cached separately.
            var productCacheKey = objectType.Name + ":" + reference;

            //chached
            bool isCached;
            // The lock covers only the lookup. The query below runs outside it, so two threads can
            // both miss and both query.
            lock (_cachedObjects) isCached = _cachedObjects.TryGetValue(productCacheKey, out product);
            // The cached entry is used only if it is of the requested type, a subclass of it, or
            // implements it.
            if (isCached && (product.GetType() == objectType || product.GetType().IsSubclassOf(objectType) || product.GetType().GetInterfaces().Contains(objectType)))
            {
                var cachedProduct = product as IProduct;
                // The cache holds the obsolete product itself; its replacement is substituted each
                // time it is read.
                if (cachedProduct != null && cachedProduct.Obsolete && cachedProduct.ReplacementProduct != null) return cachedProduct.ReplacementProduct;
                return product;
            }

            string query = string.Format(GET_PRODUCT_BY_REF_QUERY, objectTypeName, reference);

            if (targetCatalog == null) targetCatalog = this;

            var contextBundle = new ContextBundle();
            contextBundle.Add("DISABLE_CRITERIA_CALCULATION", true);
            var result = Engine.Execute(query, targetCatalog, contextBundle, true);

            if (result.ProductList != null)
            {
                // An exact runtime-type match wins; a subclass or implementer is used only if no
                // exact match exists.
                product = result.ProductList.FirstOrDefault(item => item.GetType() == objectType) ??
                    // Case of inherited products
                    result.ProductList.FirstOrDefault(item => item.GetType().IsSubclassOf(objectType) ||
                                                              item.GetType().GetInterfaces().Contains(objectType));


                // Only hits are cached, so a reference that is not found is queried again on every
                // call.
                if (product != null)
                {

                    try
                    {
                        // The insert and the lookup above share the lock, and ContainsKey keeps a
                        // second thread's result from throwing on a duplicate key.
                        Monitor.Enter(_cachedObjects);
                        if (!_cachedObjects.ContainsKey(productCacheKey)) _cachedObjects.Add(productCacheKey, product);
                    }
                    finally
                    {
                        Monitor.Exit(_cachedObjects);
                    }
                }

            }

            //Code to handle obseleted product from RuggedizedReference 
            if (!(product is IProduct)) return product;

            // Null and non-IProduct results have already returned, so castedProduct is non-null
            // here.
            var castedProduct = product as IProduct;
            if (castedProduct.Obsolete && castedProduct.ReplacementProduct != null) product = castedProduct.ReplacementProduct;

            return product;
        }

        /// <summary>
        /// Empty references give default(T); otherwise the non-generic lookup is called and its
        /// result cast to T.
        /// </summary>
        public virtual T GetProductFromReference<T>(string reference, ICatalog targetCatalog = null) where T : IDynamicPropertyList
        {
            if (string.IsNullOrEmpty(reference)) return default(T);

            return (T)GetProductFromReference(reference, typeof(T), targetCatalog);
        }

        /// <summary>
        /// Get products list by fieldName
        /// the method handle the case of replaced obsoleted products
        /// </summary>
        public virtual List<T> GetProductsFromFieldName<T>(string fieldName, string fieldValue, ICatalog targetCatalog = null) where T : IDynamicPropertyList
        {
            // Returns null for an empty field name, for no match, and for any exception, so
            // callers never receive an empty list.
            if (string.IsNullOrEmpty(fieldName)) return null;

            string objectType = "Full";
            // Same table choice as the reference lookup: "Full" for interfaces, the class name
            // otherwise.
            if (!typeof(T).IsInterface) objectType = typeof(T).Name;

            try
            {
                // Example: T = Foo, field "Family", value "X" gives "Get Foo list WHERE Family =
                // X".
                var query = string.Format(GET_PRODUCT_WHERE_FIELD_EQUALS_QUERY, objectType, fieldName, fieldValue);

                if (targetCatalog == null) targetCatalog = this;

                var contextBundle = new ContextBundle();
                contextBundle.Add("DISABLE_CRITERIA_CALCULATION", true);
                var result = Engine.Execute(query, targetCatalog, contextBundle, true);

                if (result.ProductList != null && result.ProductList.Count != 0)
                {
                    // Cast<T> throws if any result is not a T; the catch turns that into null.
                    var products = result.ProductList.Cast<T>().ToList();

                    //Code to handle obseleted product from RuggedizedReference 
                    if (!(products[0] is IProduct)) return products;

                    // Only the first element was tested for IProduct, but this cast applies to
                    // every element.
                    var castedProductList = products.Cast<IProduct>().ToList();

                    // Each obsolete product with a replacement is removed by Reference, and its
                    // replacement is added once. For example, [A obsolete→B, C] becomes [C, B].
                    foreach (var castedProduct in castedProductList.Where(castedProduct => castedProduct.Obsolete && castedProduct.ReplacementProduct != null))
                    {
                        products.RemoveAll(p => p.GetPropertyValue(REFERENCE_IDENTIFIER) == castedProduct.Reference);

                        // Uses the list's default equality, so a replacement that is already
                        // present is not added a second time.
                        if (!products.Contains((T)castedProduct.ReplacementProduct))
                            products.Add((T)castedProduct.ReplacementProduct);
                    }

                    return products;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get product by fieldName
        /// the method handle the case of replaced obsoleted products
        /// </summary>
        public virtual T GetProductFromFieldName<T>(string fieldName, string fieldValue, ICatalog targetCatalog = null) where T : IDynamicPropertyList
        {
            // Returns the first product after obsolete replacement, or default(T) when the list is
            // null or empty.
            var products = GetProductsFromFieldName<T>(fieldName, fieldValue, targetCatalog);

            if (products != null && products.Count > 0) return products[0];

            return default(T);
        }

        /// <summary>
        /// Each entry becomes "- " followed by the formatted text; for example, obsolete "R1" gives
        /// "- R1 is obsolete. Please, select another product". ErrorList must be set, which
        /// CheckProfile does only on failure. Messages follow the dictionary's key order.
        /// </summary>
        public static List<string> GetErrorList(ProfileCheckRuleResult resultCheck)
        {
            var list = new List<string>();

            foreach (var key in resultCheck.ErrorList.Keys)
            {
                switch (key)
                {
                    case CatalogErrorTypeListEnum.Mandatory:
                        list.AddRange(
                            resultCheck.ErrorList[CatalogErrorTypeListEnum.Mandatory].Select(
                                c => c = $"{DASH} {string.Format(REQUIRE_TEXT, c)}"));
                        break;
                    case CatalogErrorTypeListEnum.Obsolete:
                        list.AddRange(
                            resultCheck.ErrorList[CatalogErrorTypeListEnum.Obsolete].Select(
                                c => $"{DASH} {string.Format(OBSOLETE_TEXT, c)}"));
                        break;
                    // CheckProfile in this class never adds Available entries, but other callers'
                    // results may contain them.
                    case CatalogErrorTypeListEnum.Available:
                        list.AddRange(resultCheck.ErrorList[CatalogErrorTypeListEnum.Available].Select(
                            c => c = $"{DASH} {string.Format(NOT_AVAILABLE_TEXT, c)}"));
                        break;
                    default:
                        break;
                }
            }
            return list;
        }

        /// <summary>
        /// Gathers failed rule texts from every item in the sub-profile plus the package itself. A
        /// null sub-profile, or no failures, gives Result true. Any exception returns a default
        /// MandatoryResult.
        /// </summary>
        private MandatoryResult CheckMandatoryProducts(IItemPackage subProfile)
        {
            try
            {
                var result = new MandatoryResult();


                var mandatoryList = new List<string>();

                var query = string.Empty;

                var contextBundle = new ContextBundle();
                contextBundle.Add(SELECTED_PROFILE_IDENTIFIER, subProfile);

                if (subProfile != null)
                {
                    var requireList = new List<string>();

                    // Packages are concatenated first and their Item taken afterwards, so the
                    // package's own item is checked too.
                    var selectedProducts = subProfile.Items.Concat(new[] { subProfile });

                    foreach (var product in selectedProducts.Select(p => p.Item))
                    {
                        IPropertyUsage listMandatoryProperty = null;

                        if (product.PropertyList != null)
                            listMandatoryProperty =
                                product.PropertyList.FirstOrDefault(prop => prop.Name == LIST_MANDATORY_KEYWORD);

                        if (listMandatoryProperty != null &&
                            !string.IsNullOrEmpty(listMandatoryProperty.Value))
                        {
                            // "Get A;Get B" runs as two queries. A trailing semicolon produces an
                            // empty piece, which is executed as well.
                            foreach (var rule in listMandatoryProperty.Value.Split(SEMICOLON.ToCharArray()))
                            {
                                var ruleResult = Engine.Execute(rule, this, contextBundle, true);

                                // The same rule failing on two items is recorded twice.
                                if (!ruleResult.Result) mandatoryList.Add(rule);
                            }
                        }
                    }
                }


                // NotRespectedRules is set only when at least one rule failed.
                if (mandatoryList.Count == 0) result.Result = true;
                else result.NotRespectedRules = new List<string>(mandatoryList);


                return result;

            }
            catch
            {
                return new MandatoryResult();
            }
        }

        /// <summary>
        /// For each distinct runtime type in the sub-profile, FilterByCategoryList is closed over
        /// that type through reflection and invoked. Profile products whose Reference is missing
        /// from the available results are collected. Result is true only when nothing was
        /// collected. Any exception returns a default RuleResult.
        /// </summary>
        private IRuleResult CheckProductCompatibility(IItemPackage subProfile)
        {
            try
            {
                var diff = new List<IProduct>();

                var availableProducts =
                    subProfile.Items.Select(p => p.Item)
                        .Select(x => x.GetType())
                        .Distinct()
                        .Select(type =>
                        {
                            var methodInstance = this.GetType().GetMethod("FilterByCategoryList");
                            methodInstance = methodInstance.MakeGenericMethod(type);

                            var result = (IRuleResult)methodInstance.Invoke(this,
                                new object[] { null, subProfile, false });

                            var listAvailaibleT = result != null && result.Result
                                ? result.ProductList.Cast<IProduct>().ToList()
                                : new List<IProduct>();

                            // Keeps this type's profile products that have no Reference match
                            // among the available ones.
                            return subProfile.Items.Select(p => p.Item).Where(profileProduct => profileProduct.GetType() == type && !listAvailaibleT.Any(availableProduct => ((IProduct)profileProduct).Reference == availableProduct.Reference)).ToList();
                        }
                        ).ToList();

                foreach (var listProduct in availableProducts.Where(listProduct => listProduct != null))
                    diff.AddRange(listProduct.Cast<IProduct>());

                return new RuleResult { Result = diff.Count == 0, ProductList = diff.Cast<IDynamicPropertyList>().ToList() };

            }
            catch
            {
                return new RuleResult();
            }
        }

        /// <summary>
        /// Search for Obsolete products <br/>
        /// </summary>
        private IRuleResult CheckForObsoleteProductsInProfile(IItemPackage subProfile)
        {
            // Runs the fixed "Get obsolete" query with the sub-profile in the context. A true
            // Result is read by CheckProfile as obsolete products found.
            try
            {
                var query = "Get obsolete";

                var contextBundle = new ContextBundle();
                contextBundle.Add(SELECTED_PROFILE_IDENTIFIER, subProfile);

                return Engine.Execute(query, this, contextBundle);
            }
            catch
            {
                return new RuleResult();
            }
        }

        /// <summary>
        /// Each category becomes its own line, with its criteria values separated by semicolons.
        /// Category "Color" with values red and blue gives "\n\tColor IN (red;blue)". Categories
        /// are separated only by a newline, with no AND between them.
        /// </summary>
        private string FormatCriteriaList(IUserFilter filter)
        {
            if (filter == null || filter.Categories.Count() == 0) return string.Empty;

            var criteriaList = string.Empty;

            for (var iCriteriaCategory = 0; iCriteriaCategory < filter.Categories.Count(); iCriteriaCategory++)
            {
                var currentCategory = filter.Categories.ElementAt(iCriteriaCategory);

                criteriaList += CARRIAGE_RETURN + TAB;

                criteriaList += currentCategory.Name + SPACE + IN_KEYWORD + SPACE + OPENING_PARENTHESIS;

                criteriaList += string.Join(SEMICOLON, currentCategory.Criterias.Select(x => x.Value).ToArray());

                criteriaList += CLOSING_PARENTHESIS;
            }

            return criteriaList;
        }

        /// <summary>
        /// Finds the catalog registered under catalogType's name in CatalogManager, returns
        /// default(T) if none is registered, and uses that catalog both as the instance and as the
        /// query target.
        /// </summary>
        public static T GetProductFromReference<T>(string reference, Type catalogType) where T : IDynamicPropertyList
        {
            Debug.Assert(catalogType != null);

            var catalog = CatalogManager.Instance.GetCatalog(catalogType.Name);

            if (catalog == null) return default(T);

            return catalog.GetProductFromReference<T>(reference, catalog);
        }

        /// <summary>
        /// Empty here; subclasses can override it to load objects.
        /// </summary>
        public virtual void Initialize()
        {

        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _catalogName; }
            set { _catalogName = value; }
        }

        public string Family { get; set; }

        /// <summary>
        /// Adds up the item counts of every type bucket.
        /// </summary>
        public virtual int ObjectCount
        {
            get
            {

                return _objects.Sum(pair => pair.Value.Count);
            }
        }

        /// <summary>
        /// Builds a new flattened list on every call, so changing it does not affect _objects.
        /// </summary>
        public virtual IEnumerable<IDynamicPropertyList> ObjectList
        {
            get
            {
                var list = new List<IDynamicPropertyList>();
                foreach (var pair in _objects) list.AddRange(pair.Value);
                return list;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// All the object to query.<br/>
        /// </summary> 
        private Dictionary<Type, List<IDynamicPropertyList>> _objects = new Dictionary<Type, List<IDynamicPropertyList>>();

        /// <summary>
        /// Keys have the form "TypeName:Reference". Entries are added only on successful lookups
        /// and removed only by ClearCache.
        /// </summary>
        private Dictionary<string, IDynamicPropertyList> _cachedObjects = new Dictionary<string, IDynamicPropertyList>();

        /// <summary>
        /// Exposes the dictionary itself; nothing in this class fills it.
        /// </summary>
        public Dictionary<string, IEnumerable<IDynamicPropertyList>> ObjectTableAssociation
        {
            get { return _objectTableAssociation; }
        }

        private string _catalogName;

        /// <summary>
        /// Returned as is by VisibleTableList, so callers fill and change this same list.
        /// </summary>
        private readonly List<string> _visibleTableList;

        public virtual List<string> VisibleTableList
        {
            get { return _visibleTableList; }
        }

        private readonly Dictionary<string, IEnumerable<IDynamicPropertyList>> _objectTableAssociation;

        /// <summary>
        /// Drops only the lookup cache; _objects stays intact, so the next lookups run their
        /// queries again.
        /// </summary>
        public virtual void ClearCache()
        {
            _cachedObjects.Clear();
        }

        /// <summary>
        /// Groups by exact runtime type and creates the bucket on the first item. Duplicates are
        /// not checked.
        /// </summary>
        public virtual void AddObject(IDynamicPropertyList item)
        {
            var type = item.GetType();
            List<IDynamicPropertyList> itemList;
            if (!_objects.TryGetValue(type, out itemList))
            {
                itemList = new List<IDynamicPropertyList>();
                _objects.Add(type, itemList);
            }

            itemList.Add(item);
        }

        public virtual void AddObjectList(IEnumerable<IDynamicPropertyList> items)
        {
            foreach (var item in items) AddObject(item);
        }

        /// <summary>
        /// With checkForInheritance, asking for IProduct returns every bucket whose type implements
        /// it. An exact key never also matches the subclass or interface test, so no item is added
        /// twice. Returns false with an empty list rather than null.
        /// </summary>
        public virtual bool TryGetObjectList(Type type, out IEnumerable<IDynamicPropertyList> foundList,
            bool checkForInheritance = true)
        {
            var itemList = new List<IDynamicPropertyList>();
            foreach (var pair in _objects)
            {
                if (pair.Key.Equals(type)) itemList.AddRange(pair.Value);

                if (checkForInheritance)
                {
                    if (pair.Key.IsSubclassOf(type) || pair.Key.GetInterfaces().Contains(type))
                    {
                        itemList.AddRange(pair.Value);
                    }
                }
            }

            foundList = itemList;
            return itemList.Count > 0;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Set once in the static constructor; all catalogs run their queries through this one
        /// engine.
        /// </summary>
        public static readonly Engine Engine;

        #endregion
    }
}
