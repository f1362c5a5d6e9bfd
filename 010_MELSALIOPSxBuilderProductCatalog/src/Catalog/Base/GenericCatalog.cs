/*
 * Keeps catalog objects in memory, grouped by their runtime type, and answers lookups by building
 * text queries for the shared rule Engine. Each query runs against this catalog (or a target one)
 * together with a ContextBundle of context values. Product filtering builds a "Get … list" query
 * from the user's category criteria and adds exclusions for references already selected. When the
 * target package carries ListAvailable rules for the expected class, the query is wrapped in a
 * Composed/Include form that holds those rules. Reference lookups go through a lock-guarded cache
 * keyed by type name and reference, and an obsolete product that has a replacement is returned as
 * that replacement. Profile checks combine an obsolete-product query with per-item ListMandatory
 * rules into an error dictionary, which GetErrorList turns into display lines.
 */
using Ancestry.Daisy.Program;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.RuleEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base
{
    /// <summary>
    /// Catalog base that is itself a DynamicPropertyList; objects added through AddObject are the
    /// ones TryGetObjectList, ObjectList and ObjectCount read back.
    /// </summary>
    public class GenericCatalog : DynamicPropertyList, ICatalog
    {
        //Queries keywords
        public const string GET_KEYWORD = "Get";
        /// <summary>
        /// Query keywords are joined as plain text, so changing a value changes the text of every
        /// query built from it here.
        /// </summary>
        public const string REQUIRE_KEYWORD = "Require";
        public const string FILTER_KEYWORD = "Filter";
        public const string NOTHING_KEYWORD = "Nothing";
        public const string INCLUDE_KEYWORD = "Include";
        /// <summary>
        /// CheckForObsoleteProductsInProfile writes the literal "Get obsolete" rather than
        /// combining GET_KEYWORD with this constant.
        /// </summary>
        public const string OBSOLETE_KEYWORD = "obsolete";
        public const string WHERE_KEYWORD = "WHERE";
        public const string AND_KEYWORD = "AND";
        public const string COMPOSED_KEYWORD = "Composed";
        public const string LIST_KEYWORD = "list";
        public const string CONTAINS_KEYWORD = "CONTAINS";

        public const string SPACE = " ";
        public const string EQUALS = "=";

        public const string REFERENCE_IDENTIFIER = "Reference";
        public const string PROPERTY_DEVICE_FAMILY = "Family";
        public const string PROPERTY_SUPPORTS_M340 = "SupportsM340";
        public const string PROPERTY_SUPPORTS_M580 = "SupportsM580";
        public const string PROPERTY_RUGGEDIZED_REFERENCE = "RuggedizedReference";
        public const string CATALOG_SCOPE = "CATALOG_SCOPE";
        public const string FULL = "Full";

        public const string INCLUDE_QUERY_BEING_PROCEED = "INCLUDE_QUERY_BEING_PROCEED";
        public const string INCLUDED_WHEN_REQUIRED = "__IWR__";
        public const string SELECTED_PROFILE_IDENTIFIER = "Profile";
        public const string CATEGORY_FILTER_CONTEXT_NAME_IDENTIFIER = "CategoryFilter";

        /// <summary>
        /// ListMandatory is looked up by exact property name, while ListAvailable gets the expected
        /// class name appended, e.g. ListAvailableCpu when filtering Cpu products.
        /// </summary>
        public const string LIST_MANDATORY_KEYWORD = "ListMandatory";
        public const string LIST_AVAILABLE_KEYWORD = "ListAvailable";

        public const string TAB = "\t";
        public const string CARRIAGE_RETURN = "\n";
        public const string IN_KEYWORD = "IN";
        public const string OPENING_PARENTHESIS = "(";
        public const string CLOSING_PARENTHESIS = ")";
        public const string SEMICOLON = ";";
        public const string DASH  = "-";
        
        /// <summary>
        /// Placeholders for string.Format, used to build the composite query templates below.
        /// </summary>
        public const string PARAM_0 = "{0}";
        public const string PARAM_1 = "{1}";
        public const string PARAM_2 = "{2}";

        // Queries
        public const string COMPOSED_QUERY = COMPOSED_KEYWORD + " " + PARAM_0 + CARRIAGE_RETURN + TAB; //"Composed {0}\n\t"
        public const string COMPOSED_WITH_INCLUDE_QUERY = COMPOSED_KEYWORD + " " + PARAM_0 + CARRIAGE_RETURN + TAB + INCLUDE_KEYWORD + SPACE; //"Composed {0}\n\tInclude "
        public const string GET_LIST_OF_PRODUCTS_QUERY = GET_KEYWORD + " " + PARAM_0 + SPACE + LIST_KEYWORD; //"Get {0} list"
        /// <summary>
        /// Formatted with a table and a reference, e.g. {0}=Full and {1}=ABC give "Get Full list
        /// WHERE Reference = ABC"; the reference is inserted verbatim, without quoting.
        /// </summary>
        public const string GET_PRODUCT_BY_REF_QUERY = GET_KEYWORD + " " + PARAM_0 + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + REFERENCE_IDENTIFIER + SPACE + EQUALS + SPACE + PARAM_1; //"Get {0} list WHERE Reference = {1}"
        /// <summary>
        /// {1} is the field name and {2} its value, both inserted verbatim, e.g. "Get Full list
        /// WHERE Family = X".
        /// </summary>
        public const string GET_PRODUCT_WHERE_FIELD_EQUALS_QUERY = GET_KEYWORD + " " + PARAM_0 + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + PARAM_1 + SPACE + EQUALS + SPACE + PARAM_2; //"Get {0} list WHERE {1} = {2}";

        public const string GETPRODUCTBYREFMETHODNAME = "GetProductByRef";
        public const string GATEWAY = "Gateway";

        // Module
        public const string MXX_MODULE_INPUT = "INPUT_MODULE";
        public const string MXX_MODULE_OUTPUT = "OUTPUT_MODULE";
        public const string MXX_MODULE_DIGITAL = "DIGITAL_MODULE";
        public const string MXX_MODULE_ANALOGIC = "ANALOGCIC_MODULE";
        public const string STB_MODULE_DIGITAL_INPUT = "DIGITAL_INPUT";
        public const string STB_MODULE_DIGITAL_OUTPUT = "DIGITAL_OUTPUT";
        public const string STB_MODULE_ANALOG_INPUT = "ANALOG_INPUT";
        public const string STB_MODULE_ANALOG_OUTPUT = "ANALOG_OUTPUT";

        // Error
        public const string REQUIRE_TEXT = "Requires : {0}";
        /// <summary>
        /// GetErrorList fills these templates with one reference or rule each and prefixes every
        /// line with DASH and a space.
        /// </summary>
        public const string OBSOLETE_TEXT = "{0} is obsolete. Please, select another product";
        public const string NOT_AVAILABLE_TEXT = "{0} is not available for this selection. Please, remove it from your selection.";

        // Type names
        public static readonly string IDENTIFIER_PRODUCT = typeof(IProduct).Name;
        /// <summary>
        /// Table identifiers are taken from interface names via typeof, so renaming one of these
        /// interfaces changes the query text that uses it.
        /// </summary>
        public static readonly string IDENTIFIER_MXX_MODULE = typeof(MELSALIO.PSxBuilder.Interface.Product.Module.IMXXModule).Name;
        public static readonly string IDENTIFIER_STB_MODULE = typeof(MELSALIO.PSxBuilder.Interface.Product.Module.ISTBModule).Name;
        public static readonly string IDENTIFIER_AREA_META_MODEL = typeof(MELSALIO.PSxBuilder.Interface.Catalog.IAreaDefinition).Name;
        public static readonly string IDENTIFIER_CATEGORY_GROUP_META_MODEL = typeof(MELSALIO.PSxBuilder.Interface.Catalog.ICategoryGroupDefinition).Name;
        public static readonly string IDENTIFIER_CATEGORY_META_MODEL = typeof(MELSALIO.PSxBuilder.Interface.Catalog.ICategoryDefinition).Name;
        public static readonly string IDENTIFIER_FIELD_META_MODEL = typeof(MELSALIO.PSxBuilder.Interface.Catalog.IFieldDefinition).Name;
        public static readonly string IDENTIFIER_FIELD_ASSOCIATION = typeof(MELSALIO.PSxBuilder.Interface.Catalog.IFieldAssociation).Name;

        /// <summary>
        /// Field names used in the WHERE clauses of the meta-model queries below.
        /// </summary>
        public static readonly string IDENTIFIER_KEY = "Key";
        public static readonly string IDENTIFIER_TYPE_NAME = "TypeName";
        public static readonly string IDENTIFIER_PARENT_CATEGORY_GROUP_KEY = "ParentCategoryGroupKey";
        public static readonly string IDENTIFIER_PARENT_CATEGORY_KEY = "ParentCategoryKey";
        public static readonly string IDENTIFIER_AREA_MODEL_INTERFACE_TYPES = "AreaModelInterfaceTypes";
        public static readonly string IDENTIFIER_TYPE = "Type";

        // Get META model from meta model type
        public static readonly string GET_ALL_FIELD_ASSOCIATIONS = GET_KEYWORD + SPACE + IDENTIFIER_FIELD_ASSOCIATION + SPACE + LIST_KEYWORD;

        /// <summary>
        /// These are static readonly rather than const because they embed typeof names; the ones
        /// with {0}/{1}/{2} still have to go through string.Format.
        /// </summary>
        public static readonly string GET_ALL_AREA_META_MODEL = GET_KEYWORD + SPACE + IDENTIFIER_AREA_META_MODEL + SPACE + LIST_KEYWORD;
        public static readonly string GET_AREA_META_MODEL_FROM_TYPE_NAME = GET_KEYWORD + SPACE + IDENTIFIER_AREA_META_MODEL + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + IDENTIFIER_TYPE_NAME + SPACE + EQUALS + SPACE + PARAM_0;

        public static readonly string GET_ALL_CATEGORY_GROUP_META_MODEL = GET_KEYWORD + SPACE + IDENTIFIER_CATEGORY_GROUP_META_MODEL + SPACE + LIST_KEYWORD;
        public static readonly string GET_CATEGORY_GROUP_META_MODEL_FROM = GET_KEYWORD + SPACE + IDENTIFIER_CATEGORY_GROUP_META_MODEL + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + IDENTIFIER_KEY + SPACE + EQUALS + SPACE + PARAM_0;

        public static readonly string GET_ALL_CATEGORY_META_MODEL = GET_KEYWORD + SPACE + IDENTIFIER_CATEGORY_META_MODEL + SPACE + LIST_KEYWORD;
        public static readonly string GET_CATEGORY_META_MODEL_FROM_TYPE_KEY = GET_KEYWORD + SPACE + IDENTIFIER_CATEGORY_META_MODEL + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + IDENTIFIER_KEY + SPACE + EQUALS + SPACE + PARAM_0;
        public static readonly string GET_CATEGORY_META_MODEL_FROM_PARENT = GET_KEYWORD + SPACE + IDENTIFIER_CATEGORY_META_MODEL + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + IDENTIFIER_PARENT_CATEGORY_GROUP_KEY + SPACE + EQUALS + SPACE + PARAM_0;

        public static readonly string GET_ALL_FIELD_META_MODEL = GET_KEYWORD + SPACE + IDENTIFIER_FIELD_META_MODEL + SPACE + LIST_KEYWORD;
        public static readonly string GET_FIELD_META_MODEL_FROM_KEY_AND_PARENT = GET_KEYWORD + SPACE + IDENTIFIER_FIELD_META_MODEL + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + IDENTIFIER_KEY + SPACE + EQUALS + SPACE + PARAM_0 + SPACE + AND_KEYWORD + SPACE + IDENTIFIER_PARENT_CATEGORY_KEY + SPACE + EQUALS + SPACE + PARAM_1;
        /// <summary>
        /// Adds "AND AreaModelInterfaceTypes CONTAINS {2}" to the key-and-parent query, so it takes
        /// three format arguments.
        /// </summary>
        public static readonly string GET_FIELD_META_MODEL_FROM_KEY_AND_PARENT_AND_AREA = GET_KEYWORD + SPACE + IDENTIFIER_FIELD_META_MODEL + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + IDENTIFIER_KEY + SPACE + EQUALS + SPACE + PARAM_0 + SPACE + AND_KEYWORD + SPACE + IDENTIFIER_PARENT_CATEGORY_KEY + SPACE + EQUALS + SPACE + PARAM_1 + SPACE + AND_KEYWORD + SPACE + IDENTIFIER_AREA_MODEL_INTERFACE_TYPES + SPACE + CONTAINS_KEYWORD + SPACE + PARAM_2;
        /// <summary>
        /// Selects from the field meta-model table (IDENTIFIER_FIELD_META_MODEL), filtered by
        /// ParentCategoryKey = {0}.
        /// </summary>
        public static readonly string GET_CATEGORY_META_MODELS_FROM_PARENT= GET_KEYWORD + SPACE + IDENTIFIER_FIELD_META_MODEL + SPACE + LIST_KEYWORD + SPACE + WHERE_KEYWORD + SPACE + IDENTIFIER_PARENT_CATEGORY_KEY + SPACE + EQUALS + SPACE + PARAM_0;

        // Engin
        public static readonly Engine Engine = Engine.GetInstance();
     
        #region Fields
        private string _catalogName;
        #endregion
       
        #region Initialization
        /// <summary>
        /// Objects bucketed by exact runtime type; a subtype gets its own bucket, and only
        /// TryGetObjectList resolves inheritance across buckets.
        /// </summary>
        private Dictionary<Type, List<IDynamicPropertyList>> _objects = new Dictionary<Type, List<IDynamicPropertyList>>();
        /// <summary>
        /// Reference lookup cache keyed "TypeName:reference"; GetProductFromReference reads and
        /// writes it only under a lock on this dictionary, and an existing entry is never replaced.
        /// </summary>
        private Dictionary<string, IDynamicPropertyList> _cachedObjects = new Dictionary<string, IDynamicPropertyList>();

        /// <summary>
        /// Creates the readonly collections behind ObjectTableAssociation and VisibleTableList;
        /// both start empty.
        /// </summary>
        public GenericCatalog()
        {
            _visibleTableList = new List<string>();
            _objectTableAssociation = new Dictionary<string, IEnumerable<IDynamicPropertyList>>();
        }
        #endregion

        #region Queries
        /// <summary>
        /// Returns products of expectedClassName (default: the name of T) that match the filter's
        /// categories, minus already selected references, and narrowed by the target package's
        /// ListAvailable rules when there are any. Any exception yields Result false.
        /// </summary>
        public virtual IRuleResult FilterByCategoryList<T>(IUserFilter filter, IProfile profile, IItemPackage targetItemPackage, string expectedClassName = null, bool excludeSelectedProduct = true)
        {
            // True when a package is given and its item's class name differs from the expected
            // one; it is computed before expectedClassName is defaulted, hence the ?? fallback to
            // T's name.
            bool refItemPackageIsDifferentOfExpected = targetItemPackage != null && targetItemPackage.Item.GetType().Name != (expectedClassName ?? typeof(T).Name);

            try
            {
                if (expectedClassName == null)
                {
                    expectedClassName = typeof(T).Name;
                }

                string query = string.Empty;

                // The query starts as the bare table selection, e.g. "Get Cpu list".
                query = string.Format(GET_LIST_OF_PRODUCTS_QUERY, expectedClassName);

                // A missing filter becomes an empty UserFilter, so the bundle below always carries
                // a filter object under CategoryFilter.
                if (filter == null)
                    filter = new UserFilter();

                string criterias = null;
                // Criteria lines go straight after the Get line; with no categories this is empty
                // and adds nothing.
                criterias = FormatCriteriaList(filter);

                query += criterias;

                List<string> rules = new List<string>();
                if (targetItemPackage != null)
                {
                    //Vérification de la compatibilité avant le changement d'un produit dans un profile avec ceux dans le profile
                    IEnumerable<IDynamicPropertyList> referentialItems = targetItemPackage.Items.Select(p => p.Item).Concat(new[] { targetItemPackage.Item });
                    // The package's own item is appended after its children, so lastItem is that
                    // item and every rule from a child ends with a newline.
                    if (referentialItems != null && referentialItems.Count() != 0)
                    {
                        IDynamicPropertyList lastItem = referentialItems.Last();
                        foreach (IDynamicPropertyList item in referentialItems)
                        {
                            IPropertyUsage listAvailablePropertyUsage = null;
                            if (item.PropertyList != null)
                                listAvailablePropertyUsage = 
                                    item
                                    .PropertyList
                                    .FirstOrDefault(prop => prop.Name == LIST_AVAILABLE_KEYWORD + expectedClassName);
                            
                            // A rule is collected only when the ListAvailable value is non-empty
                            // and the property is not flagged IncludedWhenRequired.
                            if (listAvailablePropertyUsage != null && !string.IsNullOrEmpty(listAvailablePropertyUsage.Value) && !listAvailablePropertyUsage.IncludedWhenRequired)
                            {
                                // The stored text is turned into a filter statement by
                                // Engine.PrepareRule before it is kept.
                                var listAvailableRule = Engine.PrepareRule(listAvailablePropertyUsage.Value, Engine.FILTER_STATEMENT);

                                // The trailing newline separates this rule from the next when the
                                // rules are concatenated below.
                                if (item != lastItem)
                                    listAvailableRule += CARRIAGE_RETURN;

                                // Duplicate rules, compared with their trailing newline, are kept
                                // once.
                                if (!rules.Contains(listAvailableRule))
                                    rules.Add(listAvailableRule);
                            }
                        }
                    }
                }
                
                IEnumerable<IDynamicPropertyList> itemPackages = null;
                // Selected items are excluded from the results: the package's children when the
                // package item is of another class, otherwise all items of the profile.
                if (excludeSelectedProduct)
                {
                    if (refItemPackageIsDifferentOfExpected)
                        itemPackages = targetItemPackage.Items.Select(p => p.Item);
                    else if (profile != null)
                        itemPackages = profile.Items.Select(p => p.Item);

                    // Each excluded item adds its own indented line "Reference <> X", prefixed by
                    // Engine.AND_STATEMENT only when criteria exist, e.g. "Get Cpu
                    // list\n\tReference <> ABC" with no criteria.
                    if (itemPackages != null && itemPackages.Count() != 0)
                    {
                        foreach (var productRef in itemPackages)
                        {
                            query += CARRIAGE_RETURN + TAB;//"\n\t";
                            if (!string.IsNullOrEmpty(criterias))
                                query += Engine.AND_STATEMENT + " ";

                            // Uses the Reference property and falls back to Name when Reference is
                            // null.
                            query += string.Format("Reference <> {0}", productRef.GetPropertyValue(REFERENCE_IDENTIFIER) ?? productRef.GetPropertyValue("Name"));
                        }
                    }
                }

                // A package item of another class that offers no ListAvailable rule for the
                // expected class gives a failed result without querying the Engine.
                if (refItemPackageIsDifferentOfExpected && !rules.Any())
                    return new RuleResult { Result = false };

                if (rules.Count > 0)
                {
                    // Worked example: body "Get Cpu list\n\tReference <> ABC" plus rule R becomes
                    // "…ABC\nR"; the Replace turns every "\n" into "\n\t"; then "Include " and
                    // "Composed Cpu\n\t" are put in front.
                    query += CARRIAGE_RETURN + rules.Aggregate((prev, next) => prev + next);
                    // This indents every line of the body, including lines inside the rules, one
                    // level deeper than the Include line that is prefixed next.
                    query = query.Replace(CARRIAGE_RETURN, CARRIAGE_RETURN + TAB);
                    query = INCLUDE_KEYWORD + SPACE + query;
                    query = string.Format(COMPOSED_QUERY, expectedClassName) + query;//"Composed {0}\n\t" + query;
                }

                // The target package, not the profile argument, is stored under "Profile", and the
                // filter under "CategoryFilter".
                ContextBundle bundle = new ContextBundle();
                bundle.Add(GenericCatalog.SELECTED_PROFILE_IDENTIFIER, targetItemPackage);//"Profile"
                bundle.Add(GenericCatalog.CATEGORY_FILTER_CONTEXT_NAME_IDENTIFIER, filter);//"CategoryFilter"

                return Engine.Execute(query, this, bundle);
            }
            catch
            {
                return new RuleResult() { Result = false };
            }
        }

        /// <summary>
        /// Runs an empty query with only the sub-profile in the bundle, so the outcome depends
        /// entirely on the Engine; an exception yields a default RuleResult.
        /// </summary>
        public virtual IRuleResult GetRecommendedProducts(IItemPackage subProfile)
        {
            try
            {
                string query = string.Empty;
                ContextBundle bundle = new ContextBundle();
                bundle.Add(GenericCatalog.SELECTED_PROFILE_IDENTIFIER, subProfile);//"Profile"    

                return Engine.Execute(query, this, bundle);
            }
            catch
            {
                return new RuleResult();
            }
        }

        public virtual ProfileCheckRuleResult CheckProfile(IItemPackage subProfile)
        {
            try
            {
                //Verify obsolete products
                IRuleResult obsoleteProducts = CheckForObsoleteProductsInProfile(subProfile);

                //Verify Mandatory products
                MandatoryResult mandatoryProducts = CheckMandatoryProducts(subProfile);

                ProfileCheckRuleResult checkResult = new ProfileCheckRuleResult();
                // Passes only when the obsolete query reports nothing (its Result false) and every
                // mandatory rule holds; ErrorList is created only on failure, so a passing check
                // leaves it null.
                checkResult.Result = !obsoleteProducts.Result && mandatoryProducts.Result;
                if (!checkResult.Result)
                    checkResult.ErrorList = new Dictionary<CatalogErrorTypeListEnum, List<string>>();

                // A true Result from the obsolete query means obsolete items were found; their
                // references are read by casting each entry of ProductList to IProduct.
                if (obsoleteProducts.Result)
                    checkResult.ErrorList.Add(CatalogErrorTypeListEnum.Obsolete, new List<string>(obsoleteProducts.ProductList.Select(p => ((IProduct)p).Reference)));

                // Stores the text of each mandatory rule that failed, which GetErrorList later
                // formats with REQUIRE_TEXT.
                if (!mandatoryProducts.Result)
                    checkResult.ErrorList.Add(CatalogErrorTypeListEnum.Mandatory, new List<string>(mandatoryProducts.NotRespectedRules));
                
                return checkResult;
            }
            catch
            {
                return new ProfileCheckRuleResult();
            }
        }

        /// <summary>
        /// With no type name, the lookup uses IDynamicPropertyList, an interface, so the query
        /// searches the Full table; otherwise the name is resolved through TypeHelper.FindType.
        /// </summary>
        public virtual IDynamicPropertyList GetObjectFromReference(string reference, string objectType = null)
        {
            if (string.IsNullOrEmpty(reference))
                return null;

            if (objectType == null)
                return GetProductFromReference<IDynamicPropertyList>(reference);
            return GetProductFromReference(reference, TypeHelper.FindType(objectType));
        }


        /// <summary>
        /// Finds one object by reference, using the cache first. On a miss it queries targetCatalog
        /// (default: this catalog) and caches the match in this catalog. If the found product is
        /// obsolete and has a replacement, the replacement is returned instead.
        /// </summary>
        public virtual IDynamicPropertyList GetProductFromReference(string reference, Type objectType, ICatalog targetCatalog = null)
        {
            if (string.IsNullOrEmpty(reference))
                return null;

            // An interface selects the Full table and a class selects its own table, e.g. class
            // Cpu gives "Get Cpu list WHERE Reference = ABC".
            string type = FULL;
            if (!objectType.IsInterface)
                type = objectType.Name;

            IDynamicPropertyList product = null;
            // Example key "IProduct:ABC"; the same reference looked up through another type gets a
            // separate entry.
            string key = objectType.Name + ":" + reference;

            bool isCached;
            lock (_cachedObjects)
                isCached = _cachedObjects.TryGetValue(key, out product);
            if (isCached)
            {
                // A cached object is used only if its type equals objectType, derives from it or
                // implements it; otherwise the query runs again.
                if (product.GetType() == objectType || product.GetType().IsSubclassOf(objectType) || product.GetType().GetInterfaces().Contains(objectType))
                {
                    if (product is IProduct && ((IProduct)product).Obsolete && ((IProduct)product).ReplacementProduct != null)
                        return ((IProduct)product).ReplacementProduct;
                    return product;
                }
            }

            string query = string.Format(GET_PRODUCT_BY_REF_QUERY, type, reference);
            if (targetCatalog == null)
                targetCatalog = this;

            ContextBundle bundle = new ContextBundle();
            // The flag DISABLE_CRITERIA_CALCULATION is set to true in the bundle for this lookup.
            bundle.Add("DISABLE_CRITERIA_CALCULATION", true);
            IRuleResult result = Engine.Execute(query, targetCatalog, bundle, true);

            // With this test we ensure to get the same object type.
            if (result.ProductList != null)
            {
                // An exact type match is preferred, then the first subclass or implementer; an
                // interface never matches exactly, so for IProduct the first implementer wins.
                product = result.ProductList.FirstOrDefault(item => item.GetType() == objectType) ?? result.ProductList.FirstOrDefault(item => item.GetType().IsSubclassOf(objectType) || item.GetType().GetInterfaces().Contains(objectType));
                if (product != null)
                {
                    // Add in cache
                    lock (_cachedObjects)
                    {
                        // The ContainsKey check keeps the first stored entry if another thread
                        // cached the same key between the lookup and here.
                        if (!_cachedObjects.ContainsKey(key))
                            _cachedObjects.Add(key, product);
                    }
                }
            }
            // No need to get the reference product until ProductPart is not defined !!
            if (!(product is IProduct))
                return product;

            IProduct productCasted = (IProduct)product;

            // The obsolete product itself stays cached, and the swap to its replacement happens on
            // each return, whether from the cache or from a query.
            if (productCasted.Obsolete && productCasted.ReplacementProduct != null)
                product = productCasted.ReplacementProduct;
            return product;
        }

        /// <summary>
        /// An empty reference gives default(T) without querying; otherwise this catalog is searched
        /// by typeof(T) and the result is cast back to T.
        /// </summary>
        public virtual T GetProductFromReference<T>(string reference) where T : IDynamicPropertyList
        {
            if (string.IsNullOrEmpty(reference))
                return default(T);

            return (T)GetProductFromReference(reference, typeof(T), this);
        }

        /// <summary>
        /// Returns every object whose field equals the value, with obsolete products swapped for
        /// their replacements; an empty field name, no match or any exception gives null.
        /// </summary>
        public virtual List<T> GetProductsFromFieldName<T>(string fieldName, string fieldValue) where T : IDynamicPropertyList
        {
            if (string.IsNullOrEmpty(fieldName))
                return null;

            string type = FULL;
            if (!typeof(T).IsInterface)
                type = typeof(T).Name;

            try
            {
                string query = string.Format(GET_PRODUCT_WHERE_FIELD_EQUALS_QUERY, type, fieldName, fieldValue);
                ContextBundle bundle = new ContextBundle();
                bundle.Add("DISABLE_CRITERIA_CALCULATION", true);
                IRuleResult result = Engine.Execute(query, this, bundle, true);

                // With this test we ensure to get the same object type.
                if (result.ProductList != null && result.ProductList.Count != 0)
                {
                    // Cast<T> throws if an element is not a T, and the catch then returns null.
                    var productList = result.ProductList.Cast<T>().ToList();
                    // Only the first element is tested, and then every element is cast to
                    // IProduct.
                    if (productList[0] is IProduct)
                    {
                        var tempProductList = productList.Cast<IProduct>().ToList();
                        foreach (IProduct castedProduct in tempProductList.Where(castedProduct => castedProduct.Obsolete && castedProduct.ReplacementProduct != null))
                        {
                            // Removes every entry whose Reference equals the obsolete product's
                            // reference, then adds the replacement unless it is already present.
                            productList.RemoveAll(p => p.GetPropertyValue(GenericCatalog.REFERENCE_IDENTIFIER) == castedProduct.Reference);
                            if (!productList.Contains((T)castedProduct.ReplacementProduct))
                                productList.Add((T)castedProduct.ReplacementProduct);
                        }
                    }  
                    return productList;
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }            
        }

        /// <summary>
        /// Returns the first match from GetProductsFromFieldName, or default(T) when it returns
        /// null or an empty list.
        /// </summary>
        public virtual T GetProductFromFieldName<T>(string fieldName, string fieldValue) where T : IDynamicPropertyList
        {
            var products = GetProductsFromFieldName<T>(fieldName, fieldValue);
            if (products != null && products.Count != 0)
                return products[0];

            return default(T);
        }

        /// <summary>
        /// Turns each error category into display lines, e.g. mandatory rule R gives "- Requires :
        /// R" and obsolete ABC gives "- ABC is obsolete. Please, select another product". ErrorList
        /// must be non-null, and lines follow the dictionary's key order.
        /// </summary>
        public static List<string> GetErrorList(ProfileCheckRuleResult resultCheck)
        {
            List<string> errors = new List<string>();
            foreach (CatalogErrorTypeListEnum errorKey in resultCheck.ErrorList.Keys)
            {
                switch (errorKey)
                {
                    case CatalogErrorTypeListEnum.Mandatory:
                        errors.AddRange(resultCheck.ErrorList[CatalogErrorTypeListEnum.Mandatory].Select(c => c = DASH + " " + string.Format(REQUIRE_TEXT, c)));//"- "
                        break;
                    case CatalogErrorTypeListEnum.Obsolete:
                        errors.AddRange(resultCheck.ErrorList[CatalogErrorTypeListEnum.Obsolete].Select(c => DASH + " " + string.Format(OBSOLETE_TEXT, c)));//"- "
                        break;
                    case CatalogErrorTypeListEnum.Available:
                        errors.AddRange(resultCheck.ErrorList[CatalogErrorTypeListEnum.Available].Select(c => c = DASH + " " + string.Format(NOT_AVAILABLE_TEXT, c)));//"- "
                        break;
                    default:
                        break;
                }
            }
            return errors;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the item to the bucket of its exact runtime type, creating the bucket on first use;
        /// adding the same item twice stores it twice.
        /// </summary>
        public virtual void AddObject(IDynamicPropertyList item)
        {
            Type propType = item.GetType();

            List<IDynamicPropertyList> objects;

            if (!_objects.TryGetValue(propType, out objects))
            {
                objects = new List<IDynamicPropertyList>();
                _objects.Add(propType, objects);
            }
            objects.Add(item);
        }

        public virtual void AddObjectList(IEnumerable<IDynamicPropertyList> items)
        {
            foreach (var item in items)
            {
                AddObject(item);
            }
        }

        /// <summary>
        /// Collects objects whose bucket type equals the given type and, when checkForInheritance
        /// is set, those whose type derives from it or implements it. For example, asking for
        /// IProduct returns both the Cpu and Rack buckets. Returns true only when something was
        /// found.
        /// </summary>
        public virtual bool TryGetObjectList(Type type, out IEnumerable<IDynamicPropertyList> foundList, bool checkForInheritance = true)
        {
            List<IDynamicPropertyList> result = new List<IDynamicPropertyList>();

            foreach (var oneType in _objects)
            {
                if (oneType.Key.Equals(type))
                    result.AddRange(oneType.Value);

                if (checkForInheritance)
                {
                    if (oneType.Key.IsSubclassOf(type) || oneType.Key.GetInterfaces().Contains(type))
                        result.AddRange(oneType.Value);
                }
            }

            foundList = result;
            return result.Count != 0;
        }

        public virtual void Initialize()
        {
            // Must be overridden by children !!
        }

        /// <summary>
        /// Runs every ListMandatory rule of the sub-profile's children and of the sub-profile
        /// itself, and records the text of each rule that fails.
        /// </summary>
        private MandatoryResult CheckMandatoryProducts(IItemPackage subProfile)
        {
            try
            {
                MandatoryResult result = new MandatoryResult();
                var rules = new List<string>();

                ContextBundle bundle = new ContextBundle();
                bundle.Add(GenericCatalog.SELECTED_PROFILE_IDENTIFIER, subProfile);//"Profile"

                if (subProfile != null)
                {
                    // Every child package and the sub-profile itself, each mapped to its Item.
                    IEnumerable<IDynamicPropertyList> referentialItems = subProfile.Items.Concat(new[] { subProfile }).Select(p => p.Item);
                    foreach (IDynamicPropertyList item in referentialItems)
                    {
                        IPropertyUsage listMandatoryPropertyUsage = null;
                        if (item.PropertyList != null)
                            listMandatoryPropertyUsage = item.PropertyList.FirstOrDefault(prop => prop.Name == LIST_MANDATORY_KEYWORD);
                        if (listMandatoryPropertyUsage != null && !string.IsNullOrEmpty(listMandatoryPropertyUsage.Value))
                        {
                            // The value holds rules separated by ';', e.g. "A;B" runs A and B as
                            // separate queries with the profile in the bundle.
                            var mandatoryRules = listMandatoryPropertyUsage.Value.Split(SEMICOLON.ToCharArray());
                            foreach (var mandatoryRule in mandatoryRules)
                            {
                                if (!Engine.Execute(mandatoryRule, this, bundle, true).Result)
                                    rules.Add(mandatoryRule);
                            }
                        }
                    }
                }

                // No failed rule, including the case of a null sub-profile, sets Result to true;
                // otherwise the failed rules are copied into NotRespectedRules.
                if (rules.Count == 0)
                    result.Result = true;
                else
                    result.NotRespectedRules = new List<string>(rules);

                return result;
            }
            catch
            {
                return new MandatoryResult();
            }
        }

        private IRuleResult CheckProductCompatibility(IItemPackage subProfile)
        {
            try
            {
                List <IProduct> unavailableProducts = new List<IProduct>();

                var productTypes = subProfile.Items.Select(p => p.Item).Select(x => x.GetType()).Distinct().ToList();
                foreach (var type in productTypes)
                {
                    var currentMethod = this.GetType().GetMethod("FilterByCategoryList");
                    currentMethod = currentMethod.MakeGenericMethod(type);
                    var availableResult = (IRuleResult)currentMethod.Invoke(this, new object[] { null, subProfile, false });

                    List<IProduct> listAvailaibleT = availableResult != null && availableResult.Result ? availableResult.ProductList.Cast<IProduct>().ToList() : new List<IProduct>();
                    var productNotAvailable = subProfile.Items.Select(p => p.Item).Where(profileProduct => profileProduct.GetType() == type && !listAvailaibleT.Any(availableProduct => ((IProduct)profileProduct).Reference == availableProduct.Reference)).ToList();
                    if (productNotAvailable != null)
                        unavailableProducts.AddRange(productNotAvailable.Cast<IProduct>());
                }

                return new RuleResult() { Result = unavailableProducts.Count == 0, ProductList = unavailableProducts.Cast<IDynamicPropertyList>().ToList() };
            }
            catch
            {
                return new RuleResult() { };
            }

        }

        /// <summary>
        /// Runs "Get obsolete" with the sub-profile in the bundle; CheckProfile treats Result true
        /// as obsolete items found and reads them from ProductList.
        /// </summary>
        private IRuleResult CheckForObsoleteProductsInProfile(IItemPackage subProfile)
        {
            try
            {
                string query = "Get obsolete";
                ContextBundle bundle = new ContextBundle();
                bundle.Add(GenericCatalog.SELECTED_PROFILE_IDENTIFIER, subProfile);//"Profile"

                return Engine.Execute(query, this, bundle);
            }
            catch
            {
                return new RuleResult() { };
            }
        }

        /// <summary>
        /// Each category becomes its own indented line "Name IN (v1;v2)", e.g. Voltage with 24V and
        /// 48V gives "\n\tVoltage IN (24V;48V)"; a null filter or one with no categories gives an
        /// empty string.
        /// </summary>
        private string FormatCriteriaList(IUserFilter filter)
        {
            if (filter == null || filter.Categories.Count() == 0)
                return string.Empty;

            string criterias = string.Empty;
            for (int i = 0; i < filter.Categories.Count(); i++)
            {
                var category = filter.Categories.ElementAt(i);
                criterias += CARRIAGE_RETURN + TAB;//"\n\t"
                criterias += category.Name + SPACE + IN_KEYWORD + SPACE + OPENING_PARENTHESIS;//" IN (";
                //Ajout d'un séparateur pour ne pas tout concaténer
                criterias += string.Join(SEMICOLON, category.Criterias.Select(x => x.Value).ToArray());//";"
                criterias += CLOSING_PARENTHESIS;// ")";
            }
            return criterias;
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
        /// Total number of stored objects across all type buckets.
        /// </summary>
        public virtual int ObjectCount
        {
            get { return _objects.Sum(pair => pair.Value.Count); }
        }
        /// <summary>
        /// Builds a new flat list on every call, ordered bucket by bucket, so changing it does not
        /// affect the catalog.
        /// </summary>
        public virtual IEnumerable<IDynamicPropertyList> ObjectList
        {
            get
            {
                List<IDynamicPropertyList> result = new List<IDynamicPropertyList>();
                foreach (var pair in this._objects)
                {
                    result.AddRange(pair.Value);
                }
                return result;
            }
        }
        /// <summary>
        /// Exposed mutable dictionary; this class creates it but never fills it.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<IDynamicPropertyList>> _objectTableAssociation;
        public Dictionary<string, IEnumerable<IDynamicPropertyList>> ObjectTableAssociation
        {
            get { return _objectTableAssociation; }
        }
        private readonly List<string> _visibleTableList;
        /// <summary>
        /// Exposed mutable list; this class creates it but never fills it.
        /// </summary>
        public virtual List<string> VisibleTableList
        {
            get { return _visibleTableList; }
        }

        #endregion

        /// <summary>
        /// Empties the reference cache so later lookups query the Engine again; the objects held in
        /// _objects are untouched.
        /// </summary>
        public virtual void ClearCache()
        {
            _cachedObjects.Clear();
        }
    }
}
