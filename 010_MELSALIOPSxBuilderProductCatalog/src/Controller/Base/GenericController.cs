namespace MELSALIO.PSxBuilder.ProductCatalog.Controller.Base
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Ancestry.Daisy.Statements;

    using MELSALIO.Common.Interface.Product;
    using MELSALIO.PSxBuilder.Interface.Event;
    using MELSALIO.PSxBuilder.Interface.External;
    using MELSALIO.PSxBuilder.Interface.Product;
    using MELSALIO.PSxBuilder.ProductCatalog.Product;
    using MELSALIO.PSxBuilder.ProductCatalog.RuleEngine;
    using MELSALIO.PSxBuilder.Resources;

    /// <summary>
    /// The generic controller.
    /// </summary>
    /// <typeparam name="TControlledType">
    /// </typeparam>
    public class GenericController<TControlledType> : StatementController<TControlledType>, IEventPublisher where TControlledType : IDynamicPropertyList
    {
        #region Constants and Fields

        /// <summary>
        /// The engine.
        /// </summary>
        public static readonly Engine Engine = Engine.GetInstance();
   
        /// <summary>
        /// The white list.
        /// </summary>
        public const string QUOTED_WHITE_LIST = @"'[\/\w\s-_;,.#]+'";

        /// <summary>
        /// Matches runs of characters outside the white list, the complement of the quoted
        /// white-list class.
        /// </summary>
        public const string IMPOSSIBLE_VALUES_FROM_WHITE_LIST = @"[^\/\w\s-_;,.#]+";

        /// <summary>
        /// The possible values.
        /// </summary>
        public const string POSSIBLE_VALUES_WHITE_LIST = @"[\/\w\s-_;,.#]*";

        /// <summary>
        /// This is a single-character class without the slash and without a quantifier.
        /// </summary>
        public const string POSSIBLE_VALUES_WHITE_LIST_WITHOUT_SLASH = @"[\w\s-_;,.#]";

        /// <summary>
        /// This is the white list without the semicolon, so a match stops at a ';' separator.
        /// </summary>
        public const string POSSIBLE_VALUES_WITHOUT_SEMILOCON = @"[\/\w\s-_,.#]*";

        /// <summary>
        /// The possible values.
        /// </summary>
        public const string POSSIBLE_VALUES_BLACK_LIST = @"[^;()]+";

        /// <summary>
        /// The alpha numeric word.
        /// </summary>
        public const string ALPHA_NUMERIC_WORD = @"[a-zA-Z0-9]+";

        /// <summary>
        /// The numeric word.
        /// </summary>
        public const string NUMERIC_WORD = @"\d+";

        /// <summary>
        /// To be used with RetrieveAll complex filter.
        /// </summary>
        public const string ALPHA_NUMERIC_MULTIPLE_WORD = @"[a-zA-Z0-9 ]+";

        /// <summary>
        /// The escape.
        /// </summary>
        public const string ESCAPE = @"\";

        /// <summary>
        /// The Open paren.
        /// </summary>
        public const string OPEN_PAREN = "(";

        /// <summary>
        /// The Close paren.
        /// </summary>
        public const string CLOSE_PAREN = ")";

        /// <summary>
        /// The Boolean True.
        /// </summary>
        public const string BOOLEAN_TRUE = "True";

        /// <summary>
        /// The numeric word group.
        /// </summary>
        public const string NUMERIC_WORD_GROUP = @"(\d+)";

        /// <summary>
        /// The Aplha numeric word group.
        /// </summary>
        public const string ALPHA_NUMERIC_WORD_GROUP = @"([a-zA-Z0-9]+)";

        /// <summary>
        /// The Multiple Aplha numeric word group.
        /// </summary>
        public const string MULTIPLE_ALPHA_NUMERIC_WORD_GROUP = @"([a-zA-Z0-9 ]+)";

        /// <summary>
        /// The complex sentence group.
        /// </summary>
        public const string COMPLEX_SENTENCE_GROUP = @"([\/\w\s-_;,.#]*)";

        /// <summary>
        /// The quote.
        /// </summary>
        public const string QUOTE = "'";

        /// <summary>
        /// The dot.
        /// </summary>
        public const string DOT = ".";

        /// <summary>
        /// Evaluates to 'True' including the quotes.
        /// </summary>
        public const string QUOTED_BOOLEAN = QUOTE + BOOLEAN_TRUE + QUOTE;

        /// <summary>
        /// The quoted numeric word.
        /// </summary>
        public const string QUOTED_NUMERIC_WORD = QUOTE + NUMERIC_WORD_GROUP + QUOTE;

        /// <summary>
        /// The quoted Alpha numeric word.
        /// </summary>
        public const string QUOTED_ALPHA_NUMERIC_WORD = QUOTE + ALPHA_NUMERIC_WORD_GROUP + QUOTE;

        /// <summary>
        /// The quoted Multiple Alpha numeric word.
        /// </summary>
        public const string QUOTED_MULTIPLE_ALPHA_NUMERIC_WORD = QUOTE + MULTIPLE_ALPHA_NUMERIC_WORD_GROUP + QUOTE;

        /// <summary>
        /// The quoted complex sentence.
        /// </summary>
        public const string QUOTED_COMPLEX_SENTENCE = QUOTE + COMPLEX_SENTENCE_GROUP + QUOTE;

        public const string GET_KEYWORD = "Get";

        public const string SELECTED_KEYWORD = "Selected";

        public const string REQUIRE_KEYWORD = "Require";

        public const string FILTER_KEYWORD = "Filter";

        public const string WITH_KEYWORD = "With";

        public const string RETURN_KEYWORD = "Return";

        public const string BOOL_KEYWORD = "Bool";

        public const string INCLUDE_KEYWORD = "Include";

        public const string NOTHING_KEYWORD = "Nothing";

        public const string OBSOLETE_KEYWORD = "obsolete";

        public const string IF_KEYWORD = "If";

        public const string THEN_KEYWORD = "Then";

        public const string WHERE_KEYWORD = "WHERE";

        public const string AND_KEYWORD = "AND";

        public const string COMPOSED_KEYWORD = "Composed";

        public const string LIST_KEYWORD = "list";

        public const string CONTAINS_KEYWORD = "CONTAINS";

        public const string DISTINCT_KEYWORD = "DISTINCT";

        public const string OF_KEYWORD = "OF";

        public const string STRING_KEYWORD = "String";

        public const string WHEN_KEYWORD = "When";

        public const string FIELD_KEYWORD = "Field";

        public const string DEFAULT_KEYWORD = "Default";

        public const string MATCHES_KEYWORD = "Matches";
        /// <summary>
        /// Lower-case, unlike most keywords here.
        /// </summary>
        public const string ALL = "all";
        public const string REFERENCE_IDENTIFIER = "Reference";

        public const string ANY_CHARACTER = @"(\w+)";

        public const string ANY_NUMBER = @"(\d+)";

        public const string SPACE = " ";

        public const string EQUALS = "=";

        /// <summary>
        /// The filtered Criteria by hashed product list.
        /// </summary>
        private static Dictionary<string, List<ICriteriaCategory>> CategoryListByHashedProductList = new Dictionary<string, List<ICriteriaCategory>>();

        /// <summary>
        /// The filtered Criteria by hashed filtered product list.
        /// </summary>
        private static Dictionary<string, List<ICriteriaCategory>> CategoryListByHashedFilteredProductList = new Dictionary<string, List<ICriteriaCategory>>();

        /// <summary>
        /// Allows digits and dots only, so "-3" or "1e5" fall back to string comparison. A string
        /// with several dots such as "1.2.3" passes here but fails TryParse and is then compared as
        /// text.
        /// </summary>
        private static readonly Regex NumberValidator = new Regex("^[0123456789.]+$");

        #endregion

        /// <summary>
        /// The get all.
        /// </summary>
        /// <param name="proceed">
        /// The proceed.
        /// </param>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <param name="onlyInludeCommonElements">
        /// The only inlude common elements.
        /// </param>
        /// <typeparam name="ObjectType_">
        /// </typeparam>
        protected bool GetAll<ObjectType_>(Func<ObjectType_, bool> proceed, IEnumerable<ObjectType_> list, bool onlyInludeCommonElements = false)
            where ObjectType_ : IDynamicPropertyList
        {
            // Collects the items that pass the rule. Result is true if at least one passed.
            List<IDynamicPropertyList> matchingItems = new List<IDynamicPropertyList>();
            bool result = false;
            foreach (ObjectType_ item in list)
            {
                if (proceed(item))
                {
                    matchingItems.Add(item);
                    result = true;
                }
            }

            List<IDynamicPropertyList> productList = null;
            if (Attachments.ContainsKey("ProductList"))
            {
                productList = (List<IDynamicPropertyList>)Attachments["ProductList"];
            }

            // Depending on which list is being populated (either getAllProducts or GetAllExcludedProducts)
            // the matching products are merged into the product list or into the excluded product list.
            if (onlyInludeCommonElements)
            {
                List<IDynamicPropertyList> excludedProducts = null;
                if (Attachments.ContainsKey("ExcludedProductList"))
                {
                    excludedProducts = (List<IDynamicPropertyList>)Attachments["ExcludedProductList"];
                }

                // The flag picks which attachment receives the matches. Merge is always called in
                // union mode, so both lists only grow.
                Attachments["ExcludedProductList"] = this.Merge(excludedProducts, matchingItems, false);
            }
            else
            {
                // Merge appends to the existing attached list in place and keeps each item once by
                // reference.
                Attachments["ProductList"] = this.Merge(productList, matchingItems, false);
            }
            return result;
        }

        protected bool GetAllCriteria<GenericObjectType>(List<GenericObjectType> list) where GenericObjectType : IDynamicPropertyList
        {
            Dictionary<string, string> implicitDictionary = new Dictionary<string, string>();
            bool result = false;

            UserFilter filter = new UserFilter();
            List<IDynamicPropertyList> productList = Attachments.Get<List<IDynamicPropertyList>>("ProductList");

            if (productList == null)
            {
                return false;
            }

            // List<T> does not override GetHashCode, so this key follows the list instance rather
            // than its contents. A new list with the same products gets a different key.
            string hashedKeyProdList = productList.GetHashCode().ToString();

            if (!CategoryListByHashedProductList.ContainsKey(hashedKeyProdList))
            {
                foreach (IDynamicPropertyList product in productList)
                {
                    var typedProduct = (GenericObjectType)product;

                    if (typedProduct.PropertyList != null)
                    {
                        var criterias = from c in typedProduct.PropertyList where c.IsDefined && c.IsCriteria && !c.IncludedWhenRequired select c;

                        foreach (var crit in criterias)
                        {
                            // Categories are de-duplicated by name. The first product that defines
                            // a category supplies its display name.
                            if (filter.Categories.Any(cat => cat.Name == crit.Name))
                            {
                                continue;
                            }

                            filter.AddCategory(new PSxBuilder.ProductCatalog.Product.CriteriaCategory { Name = crit.Name, DisplayName = crit.DisplayName });
                        }
                    }
                }
            }
            else
            {
                filter = new PSxBuilder.ProductCatalog.Product.UserFilter(CategoryListByHashedProductList[hashedKeyProdList]);
            }

            // This statement is to create a Hash Key to store a Criteria list by the product list.
            // The reason is that we are computing the same list 3 times where the key is refer as follow:
            // The same criteria list key : "480098324" that represents the following: 
            // (27732366, [BrandID], [Include], [PowerSpecificationsDefault]),
            // (27732366, [ModelID], [Include], [PowerSpecifications]),
            // (27732366, [SubModelID], [Include], [PowerSpecifications].
            // (27734964, [BrandID], [Include], [PowerSpecificationsDefault]),
            // (27734964, [ModelID], [Include], [PowerSpecifications]),
            // (27734964, [SubModelID], [Include], [PowerSpecifications]).
            // This is also useful during Display criteria methods.
            string hashedKeyFullProdList = productList.GetHashCode().ToString();

            if (!CategoryListByHashedFilteredProductList.ContainsKey(hashedKeyFullProdList))
            {
                // Adds each product's values for every category. GetCriteriaListFromCategory skips
                // values a category already holds, so repeated values across products are added
                // once.
                foreach (GenericObjectType item in list)
                {
                    foreach (ICriteriaCategory category in filter.Categories)
                    {
                        List<ICriteria> criteriaList = this.GetCriteriaListFromCategory(item, category);
                        foreach (ICriteria c in criteriaList)
                        {
                            category.AddCriteria(c);
                        }
                    }
                }
            }
            else
            {
                filter = new PSxBuilder.ProductCatalog.Product.UserFilter(CategoryListByHashedFilteredProductList[hashedKeyFullProdList]);
            }

            foreach (IDynamicPropertyList product in productList)
            {
                var typedProduct = (GenericObjectType)product;
                foreach (ICriteriaCategory cat in filter.Categories)
                {
                    var criteriaList = this.GetCriteriaListFromCategory(typedProduct, cat);
                    // A product offering exactly one value in a category implies that value.
                    if (criteriaList.Count == 1)
                    {
                        // A later product implying a single value for the same category name
                        // overwrites the earlier entry.
                        implicitDictionary[cat.Name] = criteriaList[0].Value;
                    }
                }
            }

            if (implicitDictionary.Count > 0)
            {
                foreach (var implicitKeyValue in implicitDictionary)
                {
                    // Only the category's first criterion is flagged, whichever value the product
                    // implied.
                    filter.Categories.FirstOrDefault(c => c.Name == implicitKeyValue.Key).Criterias.First().IsImplicit = true;
                }
            }

            List<ICriteriaCategory> tempFilterList = null;
            // The temporary filter comes from the context and holds the user's pending choices.
            // When it is absent, every matching value counts as not chosen.
            if (this.Context != null && this.Context.ContainsKey("CategoryFilter"))
            {
                tempFilterList = this.Context.Get<List<ICriteriaCategory>>("CategoryFilter");
            }

            List<PSxBuilder.ProductCatalog.Product.CriteriaCategory> noneTemporaryFilterList = new List<PSxBuilder.ProductCatalog.Product.CriteriaCategory>();
            foreach (IDynamicPropertyList product in productList)
            {
                var typedProduct = (GenericObjectType)product;

                if (typedProduct.PropertyList != null)
                {
                    var criterias = from c in typedProduct.PropertyList where c.IsDefined && c.IsCriteria && !c.IncludedWhenRequired select c;

                    if (criterias != null)
                    {
                        foreach (var crit in criterias)
                        {
                            ICriteriaCategory tempCat = filter.Categories.FirstOrDefault(c => c.Name == crit.Name) as PSxBuilder.ProductCatalog.Product.CriteriaCategory;
                            if (tempCat == null)
                            {
                                continue;
                            }

                            // Matches a product value to the category's criterion by value text
                            // only.
                            ICriteria tempCrit = tempCat.Criterias.FirstOrDefault(ct => ct.Value == crit.Value);
                            if (tempCrit == null)
                            {
                                continue;
                            }

                            ICriteria criteriaFromTemporaryFilter = null;

                            if (tempFilterList != null)
                            {
                                var temporaryCategory = tempFilterList.FirstOrDefault(c => c.Name == tempCat.Name);
                                if (temporaryCategory != null)
                                {
                                    criteriaFromTemporaryFilter = temporaryCategory.Criterias.FirstOrDefault(ct => ct.Value == tempCrit.Value);
                                }
                            }

                            // Values not found in the temporary filter are gathered per category
                            // by name. These are the values that stay offered.
                            if (criteriaFromTemporaryFilter == null)
                            {
                                var noneTemporayCategory = noneTemporaryFilterList.FirstOrDefault(cat => cat.Name == tempCat.Name);
                                if (noneTemporayCategory == null)
                                {
                                    noneTemporayCategory = new PSxBuilder.ProductCatalog.Product.CriteriaCategory();
                                    noneTemporayCategory.Name = tempCat.Name;
                                    noneTemporayCategory.AddCriteria(tempCrit);
                                    noneTemporaryFilterList.Add(noneTemporayCategory);
                                }
                                else
                                {
                                    noneTemporayCategory.AddCriteria(tempCrit);
                                }
                            }
                        }
                    }
                }
            }

            // Finalizing the filter! 
            foreach (var cat in noneTemporaryFilterList)
            {
                ICriteriaCategory category = filter.Categories.FirstOrDefault(c => c.Name == cat.Name);
                if (category == null)
                {
                    continue;
                }

                // Criteria are compared by reference against the same objects taken from the
                // filter. Anything in the category not gathered as an unchosen value is removed. A
                // category with no gathered values is never visited, so it is left unchanged here.
                var criteria = category.Criterias.Where(c => !cat.Criterias.Contains(c)).Select(c => c as IPropertyUsage);
                if (criteria == null)
                {
                    continue;
                }

                // This copies the query into a list before removing items, because the lazy query
                // enumerates the same collection that RemoveCriteria changes.
                List<IPropertyUsage> itemsToRemove = new List<IPropertyUsage>(criteria);

                foreach (var itemToRemove in itemsToRemove)
                {
                    ICriteria tempCrit = filter.Categories.FirstOrDefault(c => c.Name == cat.Name).Criterias.FirstOrDefault(ct => ct.Value == itemToRemove.Value);
                    filter.Categories.FirstOrDefault(c => c.Name == cat.Name).RemoveCriteria(tempCrit);
                }
            }

            // removing any category with single crtieria
            foreach (var tempCat in filter.Categories.ToArray())
            {
                if (tempCat.Criterias.Count() == 1)
                {
                    filter.RemoveCategory(tempCat);
                }
            }

            // The filter is attached only when at least one category remains. Otherwise the
            // CriteriaList attachment keeps whatever value it had.
            if (filter.Categories.Any())
            {
                Attachments["CriteriaList"] = filter;
                result = true;
            }

            return result;
        }

        #region For optimized multibrand filter      
        /// <summary>
        /// Holds one category/value pair seen on a product, plus whether the user has already
        /// picked it. It has no equality override, so lookups below match on Category and Criteria
        /// explicitly.
        /// </summary>
        private class CategoryCriteriaAssociation
        {
            public string Category;
            public string CategoryDisplayName;
            public string Criteria;
            public IPropertyUsage PropertyObj;
            public bool IsSelected;
        }

        /// <summary>
        /// Builds a filter from every pair in fullCategoryList, keeping only the values that appear
        /// in filteredAssociations. When filteredAssociations is null, every value is kept, so the
        /// user's selections can still be shown. The type parameter is not read here.
        /// </summary>
        private IUserFilter BuildFilter(string type, List<CategoryCriteriaAssociation> fullCategoryList, IEnumerable<KeyValuePair<CategoryCriteriaAssociation, int>> filteredAssociations, IUserFilter inputFilter)
        {
            //Eliminates all Crieteria obejcts that are not part of the filtered pair list
            List<CategoryCriteriaAssociation> fullKeys = fullCategoryList;
            if (filteredAssociations != null)
            {
                // Keeps every pair whose category occurs in the filtered set. Pairs from
                // categories that were filtered out entirely never become categories.
                fullKeys = fullCategoryList.Where(cat => filteredAssociations.Any(kv => kv.Key.Category == cat.Category)).ToList();
            }

            // One category per distinct name. The display name comes from the first pair in that
            // group.
            List<ICriteriaCategory> internalFilter = fullKeys.GroupBy(x => x.Category).Select(f => (ICriteriaCategory)new PSxBuilder.ProductCatalog.Product.CriteriaCategory()
            {
                Name = f.First().Category,
                DisplayName = f.First().CategoryDisplayName
            }).ToList();

            foreach (var ass in fullKeys)
            {
                ICriteriaCategory category = internalFilter.FirstOrDefault(cat => cat.Name == ass.Category);

                // Adds a value only if the same category and value pair survived filtering, so
                // values outside the filtered set stay out even within a kept category.
                if (category != null && (filteredAssociations == null || filteredAssociations.Any(pair => pair.Key.Category == category.Name && pair.Key.Criteria == ass.Criteria)))
                {
                    category.AddCriteria(new Criteria(ass.PropertyObj));
                }
            }

            if (internalFilter != null)
            {
                // A category with zero or one value offers no real choice, so it is removed.
                internalFilter.RemoveAll(cat => cat.Criterias.Count() <= 1);
            }
            else
            {
                internalFilter = new List<ICriteriaCategory>();
            }

            // Marks values that are already in the incoming filter as selected, matched by
            // category name and value. This runs after pruning, so it never brings back a removed
            // category.
            if (inputFilter != null)
            {
                foreach (var cat in inputFilter.Categories)
                {
                    var category = internalFilter.FirstOrDefault(c => c.Name == cat.Name);
                    if (category != null)
                    {
                        foreach (var crit in category.Criterias)
                        {
                            if (cat.Criterias.Any(c => c.Value == crit.Value))
                            {
                                crit.IsSelected = true;
                            }
                        }
                    }
                }
            }

            return new UserFilter(internalFilter);
        }

        /// <summary>
        /// Uses a dictionary and LINQ queries to create a filter.
        /// Note: This method takes longer when there are more configurations. It doesn't take Criteria as a parameter, it could get any configuration from the resultList provided, and the fullList
        /// Note: In the FullList, to make sure it contains unique results, you should call GetAll with the onlyIncludeCommonElements property set to true
        /// You need to pass in where we are in the list Brands -> Models -> Submodel -> Configurations
        /// </summary>
        /// <typeparam name="GenericObjectType">The type of object that we want to get the criteria for</typeparam>
        /// <param name="type">Where we are in the list</param>
        /// <param name="resultList">The filtered list of Gen Objects</param>
        /// <param name="fullList">The full list of Gen Objects, make sure they are common configurations if using multibrands</param>
        /// <returns></returns>
        protected bool GetAllCriteriaOptimized<GenericObjectType>(string type, List<GenericObjectType> resultList, List<GenericObjectType> fullList) where GenericObjectType : IDynamicPropertyList
        {
            bool result = false;
            List<CategoryCriteriaAssociation> fullCategoryList = new List<CategoryCriteriaAssociation>();

            foreach (var temp in fullList)
            {
                // Collects each distinct category/value pair across fullList. The Any check runs
                // against the list as it stood before this product's AddRange. Because the query
                // is evaluated lazily inside AddRange, a value repeated within one product may
                // still be added twice.
                var propCats = from prop in temp.PropertyList
                               where
                                   prop.IsDefined && prop.IsCriteria && !prop.IncludedWhenRequired
                                   && !fullCategoryList.Any(
                                       cat => cat.Category == prop.Name && cat.Criteria == prop.Value)
                               select new { prop = prop, category = new CategoryCriteriaAssociation() { Category = prop.Name, CategoryDisplayName = prop.DisplayName, Criteria = prop.Value, PropertyObj = prop } }
                           into a
                               select a.category;

                fullCategoryList.AddRange(propCats);
            }

            // Holds the user's current selections. It may be null when the context has no
            // category filter.
            var filter = base.Context.Get<IUserFilter>("CategoryFilter");

            // With no matching products, only the existing selections can be shown. BuildFilter
            // with a null association set offers every value with those selections marked, and
            // false tells the caller nothing matched.
            if (resultList == null || resultList.Count == 0)
            {
                if (filter != null && filter.Categories.Any())
                {
                    Attachments["CriteriaList"] = this.BuildFilter(type, fullCategoryList, null, filter);
                }
                else
                {
                    Attachments["CriteriaList"] = new UserFilter();
                }

                return false;
            }

            // Counts how many result products carry each category/value pair. Keys are matched by
            // content at the next lookup, not by reference, so each pair is counted once.
            Dictionary<CategoryCriteriaAssociation, int> criteriaList = new Dictionary<CategoryCriteriaAssociation, int>();
            foreach (var temp in resultList)
            {
                var propCats = from prop in temp.PropertyList
                               where prop.IsDefined && prop.IsCriteria && !prop.IncludedWhenRequired
                               select new CategoryCriteriaAssociation() { Category = prop.Name, CategoryDisplayName = prop.DisplayName, Criteria = prop.Value, PropertyObj = prop };

                foreach (var association in propCats)
                {
                    // This is a linear scan, so counting costs grow with the number of distinct
                    // pairs times the number of properties.
                    var key = criteriaList.Keys.FirstOrDefault(k => k.Category == association.Category && k.Criteria == association.Criteria);
                    if (key == null)
                    {
                        criteriaList[association] = 1;
                    }
                    else
                    {
                        criteriaList[key]++;
                    }
                }
            }

            // Flags pairs the user already chose in both lists, so a chosen value survives the
            // filtering below even if every product has it.
            if (filter != null)
            foreach (var cat in filter.Categories)
            {
                foreach (var crit in cat.Criterias)
                {
                    var keyMultibrand = criteriaList.Keys.FirstOrDefault(k => k.Category == cat.Name && k.Criteria == crit.Value);
                    if (keyMultibrand != null)
                    {
                        keyMultibrand.IsSelected = true;
                    }

                    //Setting them selected whatever was already selected!
                    var keySingleBrand = fullCategoryList.FirstOrDefault(k => k.Category == cat.Name && k.Criteria == crit.Value);
                    if (keySingleBrand != null)
                    {
                        keySingleBrand.IsSelected = true;
                    }
                }
            }

            // Keeps a value only if it narrows the results or was already chosen. Example: with 5
            // result products, Color=Red on all 5 is dropped unless selected, while Color=Blue on
            // 2 of them is kept.
            var filteredAssociations = criteriaList.Where(ass => ass.Value != resultList.Count || ass.Key.IsSelected);

            IUserFilter filterToReturn = this.BuildFilter(type, fullCategoryList, filteredAssociations, filter);

            if (filterToReturn.Categories.Any())
            {
                Attachments["CriteriaList"] = filterToReturn;
                result = true;
            }

            return result;
        }
        #endregion

        #region Common criteria manipulation

        /// <summary>
        /// The get criteria list from category.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="category">
        /// The category.
        /// </param>
        /// <returns>
        /// The <see cref="List{ICriteria}"/>.
        /// </returns>
        private List<ICriteria> GetCriteriaListFromCategory(IDynamicPropertyList obj, ICriteriaCategory category)
        {
            // Returns only values of this category's name that the category does not already hold.
            // A missing property list yields an empty list.
            List<ICriteria> criteriaList = new List<ICriteria>();

            if (obj.PropertyList == null)
            {
                return criteriaList;
            }

            IEnumerable<IPropertyUsage> criterias = from c in obj.PropertyList where c.IsDefined && c.IsCriteria && !c.IncludedWhenRequired select c;

            foreach (var criteria in criterias)
            {
                if (criteria.Name != category.Name)
                {
                    continue;
                }

                // Comparison is by value text, so two product values with the same text produce
                // one criterion.
                if (!category.Criterias.Any(c => c.Value == criteria.Value))
                {
                    criteriaList.Add(new Criteria((ICriteria)criteria));
                }
            }

            return criteriaList;
        }

        #endregion

        /// <summary>
        /// The compare criteria.
        /// </summary>
        /// <param name="x">
        /// </param>
        /// <param name="y">
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private static int CompareCriteria(IPropertyUsage x, IPropertyUsage y)
        {
            // Both are null, return same object
            if (x.Value == null && y.Value == null)
            {
                return 0;
            }

            // x is null, return less than
            if (x.Value == null)
            {
                return -1;
            }

            // y is null, return greater than
            if (y.Value == null)
            {
                return 1;
            }

            double number1;
            double number2;

            // Numeric comparison makes "9" sort before "10", where a string comparison would put
            // "10" first.
            if (NumberValidator.IsMatch(x.Value) && NumberValidator.IsMatch(y.Value) &&
                double.TryParse(x.Value, out number1) &&
                double.TryParse(y.Value, out number2))
            {
                return number1.CompareTo(number2);
            }

            // both Property are not null, return the result of default comparison
            return x.Value.CompareTo(y.Value);
        }

        /// <summary>
        /// The merge.
        /// </summary>
        /// <param name="list1">
        /// The list 1.
        /// </param>
        /// <param name="list2">
        /// The list 2.
        /// </param>
        /// <param name="onlyIncludeCommonElements">
        /// The only include common elements.
        /// </param>
        /// <returns>
        /// The <see cref="List{IDynamicPropertyList}"/>.
        /// </returns>
        protected List<IDynamicPropertyList> Merge(List<IDynamicPropertyList> list1, List<IDynamicPropertyList> list2, bool onlyIncludeCommonElements)
        {
            // When one list is null, union mode returns the other list itself, not a copy. Common
            // mode returns a new empty list.
            if (list1 == null)
            {
                return onlyIncludeCommonElements ? new List<IDynamicPropertyList>() : list2;
            }

            if (list2 == null)
            {
                return onlyIncludeCommonElements ? new List<IDynamicPropertyList>() : list1;
            }

            if (onlyIncludeCommonElements)
            {
                // Common mode builds a new list of items present in both, compared by reference.
                return list1.Where(obj1 => list2.Any(obj2 => obj2 == obj1)).ToList();
            }

            // Union mode mutates list1 and returns it. Each item of list2 is added only if no
            // reference-equal item is already there, so the cost is quadratic in list size.
            list1.AddRange(list2.Where(obj2 => !list1.Any(obj1 => obj2 == obj1)));
            return list1;
        }

        public string EventPublisherName
        {
            get
            {
                return "Controller";
            }
        }

        /// <summary>
        /// Does nothing. Events raised on this controller are discarded.
        /// </summary>
        public void RaiseEvent(IBuilderEvent theEvent)
        {
        }

        #region IEventPublisher Members

        public void RaiseEvent(MELSALIO.Common.Interface.Event.IEvent theEvent)
        {
        }

        /// <summary>
        /// Subscriptions are always refused.
        /// </summary>
        public bool Subscribe(IEventSubscriber subscriber)
        {
            return false;
        }

        /// <summary>
        /// Always reports failure, since nothing can be subscribed.
        /// </summary>
        public bool UnSubscribe(IEventSubscriber subscriber)
        {
            return false;
        }
        #endregion
    }
}
