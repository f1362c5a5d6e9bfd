/*
 * Builds user-facing filters of criteria categories from product property lists, and collects
 * products that match a predicate. The string constants are regular-expression fragments and
 * keywords for matching statement text. GetAll runs a predicate over a list and merges the hits
 * into the ProductList or ExcludedProductList attachment through Merge. GetAllCriteria and
 * GetAllCriteriaOptimized read the product lists and the earlier user selection held in the
 * Context under CategoryFilter, then store the resulting UserFilter in the CriteriaList
 * attachment. GetAllCriteriaOptimized hands grouping, pruning and selection marking to
 * BuildFilter.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Controller
{
    #region Using Directives

    using System;
    using System.Linq;

    using Ancestry.Daisy.Statements;


    using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine;

    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

    using  MELSALIO.PSxBuilder.AppConverter.V2.Product;
    using  MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
    using System.Text.RegularExpressions;
    #endregion

    #region GENERIC CONTROLLER

    /// <summary>
    /// Controller for any type that exposes a dynamic property list. The attachment lists hold
    /// IDynamicPropertyList items, so items are cast back to the generic type where a typed object
    /// is needed.
    /// </summary>
    public class GenericController<TControlledType> : StatementController<TControlledType>, IEventPublisher
        where TControlledType : IDynamicPropertyList
    {
        #region DEFINES

        #region WHITE LIST

        /// <summary>
        /// Matches a single-quoted value made only of the allowed set: slashes, word characters,
        /// whitespace and a few punctuation marks such as ';', ',', '.' and '#'. The quotes are
        /// part of the match.
        /// </summary>
        public const string QUOTED_WHITE_LIST                   = @"'[\/\w\s-_;,.#]+'";

        /// <summary>
        /// Negated form of the same set: it matches any run of characters outside it, so a value
        /// where it finds a match does not fit the white list.
        /// </summary>
        public const string IMPOSSIBLE_VALUES_FROM_WHITE_LIST   = @"[^\/\w\s-_;,.#]+";
        public const string POSSIBLE_VALUES_WHITE_LIST          = @"[\/\w\s-_;,.#]*";
        /// <summary>
        /// A single character class with no slash and no '*', so it matches exactly one allowed
        /// character.
        /// </summary>
        public const string POSSIBLE_VALUES_WHITE_LIST_WITHOUT_SLASH = @"[\w\s-_;,.#]";
        /// <summary>
        /// The same set without ';', for values that must not run past a semicolon.
        /// </summary>
        public const string POSSIBLE_VALUES_WITHOUT_SEMILOCON   = @"[\/\w\s-_,.#]*";
        
        /// <summary>
        /// Accepts a run of one or more characters other than ';' and parentheses.
        /// </summary>
        public const string POSSIBLE_VALUES_BLACK_LIST          = @"[^;()]+";

        #endregion

        #region TYPE CHARACTERS

        /// <summary>
        /// Unanchored runs. ALPHA_NUMERIC_WORD allows ASCII letters and digits only, and the
        /// multiple-word form also allows spaces.
        /// </summary>
        public const string ALPHA_NUMERIC_WORD                  = @"[a-zA-Z0-9]+";
        public const string NUMERIC_WORD                        = @"\d+";
        public const string ALPHA_NUMERIC_MULTIPLE_WORD         = @"[a-zA-Z0-9 ]+";

        #endregion

        #region SIGNS

        /// <summary>
        /// ESCAPE is a single backslash. OPEN_PAREN and CLOSE_PAREN are plain parentheses, so used
        /// raw in a pattern they open and close a group rather than match parentheses.
        /// </summary>
        public const string ESCAPE                              = @"\";
        public const string OPEN_PAREN                          = ("(");
        public const string CLOSE_PAREN                         = (")");
        public const string BOOLEAN_TRUE                        = "True";

        #region GROUPS

        /// <summary>
        /// Capturing versions of the fragments above, so the matched value can be read from the
        /// group.
        /// </summary>
        public const string NUMERIC_WORD_GROUP                  = @"(\d+)";
        public const string ALPHA_NUMERIC_WORD_GROUP            = @"([a-zA-Z0-9]+)";
        public const string MULTIPLE_ALPHA_NUMERIC_WORD_GROUP   = @"([a-zA-Z0-9 ]+)";
        public const string COMPLEX_SENTENCE_GROUP              = @"([\/\w\s-_;,.#]*)";

        #endregion

        public const string QUOTE                               = @"'";
        /// <summary>
        /// Used unescaped in a pattern this matches any character, not only a dot.
        /// </summary>
        public const string DOT                                 = @".";

        /// <summary>
        /// Matches only the exact text 'True' in single quotes, with the case as written.
        /// </summary>
        public const string QUOTED_BOOLEAN                      = @"'" + BOOLEAN_TRUE + @"'";
        /// <summary>
        /// The quote-wrapped groups capture the value without its quotes. For example, on the text
        /// Count='42' the match is '42' and the group holds 42.
        /// </summary>
        public const string QUOTED_NUMERIC_WORD                 = @"'" + NUMERIC_WORD_GROUP + @"'";
        public const string QUOTED_ALPHA_NUMERIC_WORD           = @"'" + ALPHA_NUMERIC_WORD_GROUP + @"'";
        public const string QUOTED_MULTIPLE_ALPHA_NUMERIC_WORD  = @"'" + MULTIPLE_ALPHA_NUMERIC_WORD_GROUP + @"'";
        public const string QUOTED_COMPLEX_SENTENCE             = @"'" + COMPLEX_SENTENCE_GROUP + @"'";

        #endregion

        #region KEYWORDS

        /// <summary>
        /// Keywords are spelled as the statement text must contain them, and their casing differs:
        /// Get and Filter, but WHERE and AND in upper case, and obsolete and list in lower case.
        /// </summary>
        public const string GET_KEYWORD                         = @"Get";
        public const string SELECTED_KEYWORD                    = @"Selected";
        public const string REQUIRE_KEYWORD                     = @"Require";
        public const string FILTER_KEYWORD                      = @"Filter";
        public const string WITH_KEYWORD                        = @"With";
        public const string RETURN_KEYWORD                      = @"Return";
        public const string BOOL_KEYWORD                        = @"Bool";
        public const string INCLUDE_KEYWORD                     = @"Include";
        public const string NOTHING_KEYWORD                     = @"Nothing";
        public const string OBSOLETE_KEYWORD                    = @"obsolete";

        public const string IF_KEYWORD                          = @"If";
        public const string THEN_KEYWORD                        = @"Then";
        public const string WHERE_KEYWORD                       = @"WHERE";
        public const string AND_KEYWORD                         = @"AND";
        public const string COMPOSED_KEYWORD                    = @"Composed";
        public const string LIST_KEYWORD                        = @"list";

        public const string CONTAINS_KEYWORD                    = @"CONTAINS";
        public const string DISTINCT_KEYWORD                    = @"DISTINCT";
        public const string OF_KEYWORD                          = @"OF";
        public const string STRING_KEYWORD                      = @"String";
        public const string WHEN_KEYWORD                        = @"When";
        public const string FIELD_KEYWORD                       = @"Field";
        public const string DEFAULT_KEYWORD                     = @"Default";
        public const string MATCHES_KEYWORD                     = @"Matches";
        public const string ALL                                 = @"all";
        public const string REFERENCE_IDENTIFIER                = @"Reference";

        /// <summary>
        /// ANY_CHARACTER captures a run of one or more word characters, not a single character.
        /// ANY_NUMBER captures a run of digits.
        /// </summary>
        public const string ANY_CHARACTER                       = @"(\w+)";
        public const string ANY_NUMBER                          = @"(\d+)";
        #endregion

        #region OTHERS

        public const string SPACE                               = @" ";
        public const string EQUALS                              = @"=";
        /// <summary>
        /// Set once for each closed generic type from Engine.GetInstance().
        /// </summary>
        public static readonly Engine Engine = Engine.GetInstance();
        /// <summary>
        /// One (category, criterion value) pair seen on a product property. The property is kept so
        /// that BuildFilter can create a Criteria from it, and IsSelected marks pairs the user
        /// chose earlier.
        /// </summary>
        private class CategoryCriteriaAssociation
        {
            public string           Category            = null;
            public string           CategoryDisplayName = null;
            public string           Criteria            = null;
            public IPropertyUsage   PropertyObj         = null;
            public bool             IsSelected          = false;
        }

        /// <summary>
        /// Caches keyed by the string form of a product list's hash code. List&lt;T&gt; hashes by
        /// instance, so a key stands for one list object, not its contents. Static fields of a
        /// generic class are separate for each TControlledType.
        /// </summary>
        private static Dictionary<string, List<ICriteriaCategory>> CategoryListByHashedProductList = new Dictionary<string, List<ICriteriaCategory>>();
        private static Dictionary<string, List<ICriteriaCategory>> CategoryListByHashedFilteredProductList = new Dictionary<string, List<ICriteriaCategory>>();
        /// <summary>
        /// Accepts only digits and dots, so values such as -1 or 1e3 are compared as text in
        /// CompareCriteria.
        /// </summary>
        private static readonly Regex NumberValidator = new Regex(@"^[0123456789.]+$");
        #endregion

        #endregion

        #region METHODS

        #region ALL

        /// <summary>
        /// Returns true when at least one item passes proceed. Matching items are merged into
        /// ExcludedProductList when onlyInludeCommonElements is set, otherwise into ProductList.
        /// Both calls pass false to Merge, so both are unions that append to the existing
        /// attachment list in place.
        /// </summary>
        protected bool GetAll<ObjectType_>(
            Func<ObjectType_, bool> proceed
            , System.Collections.Generic.IEnumerable<ObjectType_> list
            , bool onlyInludeCommonElements = false)
            where ObjectType_ : IDynamicPropertyList
        {
            var newList = new List<IDynamicPropertyList>();
            bool value = false;
            foreach (var obj in list)
                if (proceed(obj))
                {
                    newList.Add(obj);
                    value = true;
                }

            // When the attachment is absent, Merge receives null and the new list itself becomes
            // the attachment.
            var productList = null as List<IDynamicPropertyList>;
            if (this.Attachments.ContainsKey("ProductList"))
                productList = (List<IDynamicPropertyList>)this.Attachments["ProductList"];
            if (onlyInludeCommonElements)
            {
                List<IDynamicPropertyList> excludedList = null;
                if (this.Attachments.ContainsKey("ExcludedProductList"))
                    excludedList = (List<IDynamicPropertyList>)this.Attachments["ExcludedProductList"];
                this.Attachments["ExcludedProductList"] = Merge(excludedList, newList, false);
            }
            else
            this.Attachments["ProductList"] = Merge(productList, newList, false);
            return value;
        }

        /// <summary>
        /// Builds a UserFilter of the categories whose values can still split the products in the
        /// ProductList attachment, stores it as CriteriaList and returns true. It returns false and
        /// leaves CriteriaList untouched when ProductList is missing or no category survives.
        /// </summary>
        protected bool GetAllCriteria<GenericObjectType>(List<GenericObjectType> list)
            where GenericObjectType : IDynamicPropertyList
        {
            var dictionary = new Dictionary<string, string>();
            bool value = false;
            var filter = new UserFilter();
            var productList = this.Attachments.Get<List<IDynamicPropertyList>>("ProductList");
            if (productList == null) return false;
            // The hash identifies the list instance. On a cache hit the stored categories seed the
            // filter; otherwise every product is scanned for criteria properties that are defined
            // and not marked IncludedWhenRequired.
            var hashedProductList = productList.GetHashCode().ToString();
            if (!CategoryListByHashedProductList.ContainsKey(hashedProductList))
            {
                foreach (var item in productList)
                {
                    var obj = (GenericObjectType)item;
                    if (obj.PropertyList != null)
                    {
                        var criteriaItems = obj.PropertyList.Where(c => c.IsDefined && c.IsCriteria && !c.IncludedWhenRequired);
                        // Creates one empty category for each distinct property name.
                        var newCategoryItems = criteriaItems.Where(cat => !filter.Categories.Any(c => c.Name == cat.Name));
                        foreach (var cat in newCategoryItems)
                        {
                            filter.AddCategory(new CriteriaCategory() { Name = cat.Name, DisplayName = cat.DisplayName });
                        }
                    }
                }
            }
            else
            {
                filter = new UserFilter(CategoryListByHashedProductList[hashedProductList]);
            }
            // Also computed from productList, so both caches are looked up with the same key.
            var hashedFilteredProductList = productList.GetHashCode().ToString();
            if (!CategoryListByHashedFilteredProductList.ContainsKey(hashedFilteredProductList))
            {
                // Fills the categories with values found on the items of list.
                // GetCriteriaListFromCategory skips values the category already holds from earlier
                // items.
                foreach (var o in list)
                {
                    foreach (var category in filter.Categories)
                    {
                        var criteriaList = GetCriteriaListFromCategory(o, category);
                        foreach (var crit in criteriaList)
                            category.AddCriteria(crit);
                    }
                }
            }
            else
            {
                filter = new UserFilter(CategoryListByHashedFilteredProductList[hashedFilteredProductList]);
            }
            // For each product and category, records a value when the product has exactly one
            // value for that category not yet held by it. A later product overwrites an earlier
            // one for the same name.
            foreach (var item in productList)
            {
                var obj = (GenericObjectType)item;
                foreach (var category in filter.Categories)
                {
                    var criteriaList = GetCriteriaListFromCategory(obj, category);
                    if (criteriaList.Count == 1)
                        dictionary[category.Name] = criteriaList[0].Value;
                }
            }
            // For each recorded category, the first criterion is flagged implicit; this is not
            // necessarily the recorded value.
            if (dictionary.Count > 0)
            {
                foreach (var implicitKeyValue in dictionary)
                    filter.Categories
                        .FirstOrDefault(c => c.Name == implicitKeyValue.Key)
                        .Criterias.First().IsImplicit = true;
            }
            // The earlier user selection. Criteria the user already chose are kept out of the
            // association list built next.
            List<ICriteriaCategory> categoryFilter = null;
            if (Context != null && this.Context.ContainsKey("CategoryFilter"))
                categoryFilter = Context.Get<List<ICriteriaCategory>>("CategoryFilter");
            var categoryAssociationList = new List<CriteriaCategory>();
            // Collects, for each category, the filter criteria whose values occur on products and
            // were not chosen earlier.
            foreach (var item in productList)
            {
                var obj = (GenericObjectType)item;
                if (obj.PropertyList != null)
                {
                    var filteredList = obj.PropertyList.Where(c => c.IsDefined && c.IsCriteria && !c.IncludedWhenRequired);
                    if (filteredList == null) continue;
                    foreach (var crit in filteredList)
                    {
                        var filterCategory = filter.Categories.FirstOrDefault(c => c.Name == crit.Name) as CriteriaCategory;
                        if (filterCategory == null)
                            continue;
                        var filterCriteria = filterCategory.Criterias.FirstOrDefault(ct => ct.Value == crit.Value);
                        ICriteria oldUserCriteria = null;
                        if (categoryFilter != null)
                        {
                            var oldUserCategory = categoryFilter.FirstOrDefault(c => c.Name == filterCategory.Name);
                            if (oldUserCategory != null && filterCriteria != null)
                                oldUserCriteria = oldUserCategory.Criterias.FirstOrDefault(ct => ct.Value == filterCriteria.Value);
                        }
                        if (filterCriteria != null && oldUserCriteria == null)
                        {
                            var cat = categoryAssociationList.FirstOrDefault(c => c.Name == filterCategory.Name);
                            if (cat == null)
                            {
                                cat = new CriteriaCategory();
                                cat.Name = filterCategory.Name;
                                cat.AddCriteria(filterCriteria);
                                categoryAssociationList.Add(cat);
                            }
                            else
                                cat.AddCriteria(filterCriteria);
                        }
                    }
                }
            }
            // Narrows each collected category to the criteria gathered above. Contains compares
            // them with the instances taken from the filter itself, so those match. Categories
            // that are absent from the association list keep all their criteria.
            foreach (var cat in categoryAssociationList)
            {
                var filterCategory = filter.Categories.FirstOrDefault(c => c.Name == cat.Name);
                if (filterCategory != null)
                {
                    var criteriaToRemove = filterCategory.Criterias.Where(ct => !cat.Criterias.Contains(ct)).ToList();
                    if (criteriaToRemove == null) continue;
                    foreach (var item in criteriaToRemove)
                    {
                        var filterCriteria = filterCategory.Criterias.FirstOrDefault(ct => ct.Value == item.Value);
                        filter.Categories.FirstOrDefault(c => c.Name == cat.Name).RemoveCriteria(filterCriteria);
                    }
                }
            }
            // A category left with exactly one criterion cannot split the products and is dropped;
            // categories with zero criteria are not removed here. ToArray allows removal while
            // iterating.
            foreach (var cat in filter.Categories.ToArray())
                if (cat.Criterias.Count() == 1)
                    filter.RemoveCategory(cat);
            if (filter.Categories.Any())
            {
                this.Attachments["CriteriaList"] = filter;
                value = true;
            }

            return value;
        }
        /// <summary>
        /// Turns (category, value) pairs into a UserFilter: one category for each distinct name and
        /// one criterion for each pair that passes the association check. Categories with fewer
        /// than two criteria are removed, and criteria present in inputFilter are marked as
        /// selected.
        /// </summary>
        private IUserFilter BuildFilter(string type, List<CategoryCriteriaAssociation> fullCategoryList, IEnumerable<KeyValuePair<CategoryCriteriaAssociation, int>> filteredAssociations, IUserFilter inputFilter)
        {
            // Drops categories with no surviving association. With null associations the full list
            // stays as it is, and every value passes the check below.
            if (filteredAssociations != null)
                fullCategoryList = fullCategoryList.Where(
                    cat => filteredAssociations.Any(kv => kv.Key.Category == cat.Category))
                    .ToList();

            // The name and display name come from the first pair of each group.
            var categoryList = fullCategoryList.GroupBy(x => x.Category)
                .Select(f => new CriteriaCategory()
                {
                    Name = f.First().Category,
                    DisplayName = f.First().CategoryDisplayName,
                }).ToList<ICriteriaCategory>();

            foreach (var ass in fullCategoryList)
            {
                var category = categoryList.FirstOrDefault(cat => cat.Name == ass.Category);
                if (category != null)
                {
                    // A pair passes when some association has both the same category and the same
                    // value. Only presence matters here, not the counts.
                    var exists = filteredAssociations == null
                        || filteredAssociations.Any(pair => pair.Key.Category == category.Name && pair.Key.Criteria == ass.Criteria);
                    if (exists) category.AddCriteria(new Criteria(ass.PropertyObj));
                }
            }
            // For example, a Color category holding Red and Blue stays, while a Size category
            // holding only L is removed, since a single value cannot narrow a result.
            if (categoryList != null)
                categoryList.RemoveAll(cat => cat.Criterias.Count() <= 1);
            else
                categoryList = new List<ICriteriaCategory>();

            // Selection is matched by category name and value, so the new Criteria instances are
            // flagged even though they are not the objects held in inputFilter.
            if (inputFilter != null)
                foreach (var cat in inputFilter.Categories)
                {
                    var category = categoryList.FirstOrDefault(c => c.Name == cat.Name);
                    if (category != null)
                        foreach (var crit in category.Criterias)
                            if (cat.Criterias.Any(c => c.Value == crit.Value))
                            {
                                crit.IsSelected = true;
                            }
                }

            return new UserFilter(categoryList);
        }

        /// <summary>
        /// Takes the full and result lists directly. fullList defines every possible pair,
        /// resultList counts how often each pair occurs, and BuildFilter produces the filter stored
        /// as CriteriaList. Returns true only when that filter has a category.
        /// </summary>
        protected bool GetAllCriteriaOptimized<GenericObjectType>(string type, List<GenericObjectType> resultList, List<GenericObjectType> fullList)
            where GenericObjectType : IDynamicPropertyList
        {
            var value = false;
            var fullCategoryList = new List<CategoryCriteriaAssociation>();
            foreach (var obj in fullList)
            {
                if (obj.PropertyList == null) continue;
                // Skips pairs already recorded, so fullCategoryList holds each (name, value) pair
                // once, with the first property seen for it.
                var filteredList = obj.PropertyList.Where(prop => prop.IsDefined && prop.IsCriteria && !prop.IncludedWhenRequired && !fullCategoryList.Any(cat => cat.Category == prop.Name && cat.Criteria == prop.Value));
                var associationList = filteredList.Select(prop => new { prop, category = new CategoryCriteriaAssociation() { Category = prop.Name, CategoryDisplayName = prop.DisplayName, Criteria = prop.Value, PropertyObj = prop } });
                var assList = associationList.Select(a => a.category);
                fullCategoryList.AddRange(assList);
            }
            var oldUserFilter = this.Context.Get<IUserFilter>("CategoryFilter");
            // With no results, the filter is rebuilt from every pair so the user can still change
            // an earlier choice. Without an earlier choice, an empty filter is stored instead.
            // Either way the method returns false.
            if (resultList == null || resultList.Count == 0)
            {
                if (oldUserFilter != null && oldUserFilter.Categories.Any())
                    this.Attachments["CriteriaList"] = BuildFilter(type, fullCategoryList, null, oldUserFilter);
                else
                    this.Attachments["CriteriaList"] = new UserFilter();
                return false;
            }
            // Counts how many result items carry each (category, value) pair. The first
            // association seen becomes the key, because the lookup compares fields, not instances.
            var usedCategories = new Dictionary<CategoryCriteriaAssociation, int>();
            foreach (var obj in resultList)
            {
                if (obj.PropertyList == null) continue;
                var filteredList = obj.PropertyList.Where(prop => prop.IsDefined && prop.IsCriteria && !prop.IncludedWhenRequired);
                var associationList = filteredList.Select(prop => new { prop, category = new CategoryCriteriaAssociation() { Category = prop.Name, CategoryDisplayName = prop.DisplayName, Criteria = prop.Value, PropertyObj = prop } });
                var assList = associationList.Select(a => a.category);
                foreach (var ass in assList)
                {
                    var key = usedCategories.Keys.FirstOrDefault(k => k.Category == ass.Category && k.Criteria == ass.Criteria);
                    if (key == null)
                    {
                        usedCategories[ass] = 1;
                    }
                    else
                    {
                        usedCategories[key]++;
                    }
                }
            }
            // Flags pairs chosen earlier, both among the counted ones and in the full list, so
            // that the check below and BuildFilter keep them.
            if (oldUserFilter != null)
            foreach (var cat in oldUserFilter.Categories)
            {
                foreach (var crit in cat.Criterias)
                {
                    var assKey = usedCategories.Keys.FirstOrDefault(k => k.Category == cat.Name && k.Criteria == crit.Value);
                    if (assKey != null)
                    {
                        assKey.IsSelected = true;
                    }
                    var fullListAssKey = fullCategoryList.FirstOrDefault(k => k.Category == cat.Name && k.Criteria == crit.Value);
                    if (fullListAssKey != null)
                    {
                        fullListAssKey.IsSelected = true;
                    }
                }
            }
            IEnumerable<KeyValuePair<CategoryCriteriaAssociation, int>> associations = usedCategories;
            // Keeps pairs that do not occur on every result, plus chosen ones. With 3 results,
            // Color=Red on all 3 has a count of 3 and is dropped unless chosen, while Size=L on 2
            // results stays.
            associations = usedCategories.Where(ass => ass.Value != resultList.Count || ass.Key.IsSelected);
            var categoryFilter = BuildFilter(type, fullCategoryList, associations, oldUserFilter);
            // When nothing survives, CriteriaList keeps its previous value and false is returned.
            if (categoryFilter.Categories.Any())
            {
                this.Attachments["CriteriaList"] = categoryFilter;
                value = true;
            }
            return value;
        }

        #endregion

        /// <summary>
        /// Returns new Criteria built from the object's criteria properties that share the
        /// category's name and have a value the category does not hold yet. An object without a
        /// property list yields an empty list.
        /// </summary>
        private List<ICriteria> GetCriteriaListFromCategory(IDynamicPropertyList obj, ICriteriaCategory category)
        {
            var categoryCriteriaList = new List<ICriteria>();

            if (obj.PropertyList == null)
                return categoryCriteriaList;

            var filteredList = obj.PropertyList.Where(c => c.IsDefined && c.IsCriteria && !c.IncludedWhenRequired);

            foreach (var criteria in filteredList)
                if (criteria.Name == category.Name && !category.Criterias.Any(c => c.Value == criteria.Value))
                    categoryCriteriaList.Add(new Criteria((ICriteria)criteria));

            return categoryCriteriaList;
        }

        /// <summary>
        /// Orders property values with nulls first. When both values are digits-and-dots text that
        /// parses as a double with the current culture, they are compared as numbers, so 9 sorts
        /// before 10 where text order would put 10 first. Otherwise string CompareTo decides.
        /// </summary>
        private static int CompareCriteria(IPropertyUsage x, IPropertyUsage y)
        {
            if (x.Value == null && y.Value == null)
                return 0;
            else if (x.Value == null)
                return -1;
            else if (y.Value == null)
                return 1;

            if (NumberValidator.IsMatch(x.Value) && NumberValidator.IsMatch(y.Value))
            {
                double i, j;
                if (double.TryParse(x.Value, out i) && double.TryParse(y.Value, out j))
                    return i.CompareTo(j);
            }

            return x.Value.CompareTo(y.Value);
        }

        /// <summary>
        /// Returns the intersection when onlyIncludeCommonElements is set, otherwise the union,
        /// comparing items by reference. A null side gives an empty list for the intersection and
        /// the other list for the union. For example, [A, B] and [B, C] give [B], or [A, B, C].
        /// </summary>
        protected List<IDynamicPropertyList> Merge(List<IDynamicPropertyList> list1, List<IDynamicPropertyList> list2, bool onlyIncludeCommonElements)
        {
            if (list1 == null)
                if (onlyIncludeCommonElements)
                    return new List<IDynamicPropertyList>();
                else
                    return list2;
            else if (list2 == null)
                if (onlyIncludeCommonElements)
                    return new List<IDynamicPropertyList>();
                else
                    return list1;
            if (onlyIncludeCommonElements)
                return list1.Where(obj1 => list2.Any(obj2 => obj2 == obj1)).ToList();
            else
            {
                // The union mutates list1 and returns that same instance, which is how GetAll
                // updates its attachment in place.
                list1.AddRange(list2.Where(obj2 => !list1.Any(obj1 => obj2 == obj1)));
                return list1;
            }
        }

        #region EVENT PUBLISHER

        /// <summary>
        /// A fixed publisher name.
        /// </summary>
        public string EventPublisherName
        {
            get { return "Controller"; }
        }

        /// <summary>
        /// Both RaiseEvent overloads discard the event.
        /// </summary>
        public void RaiseEvent(IBuilderEvent theEvent)
        {
        }

        public void RaiseEvent(IEvent theEvent)
        {
        }

        /// <summary>
        /// Subscribe and UnSubscribe store nothing and return false.
        /// </summary>
        public bool Subscribe(IEventSubscriber subscriber)
        {
            return false;
        }

        public bool UnSubscribe(IEventSubscriber subscriber)
        {
            return false;
        }

        #endregion

        #endregion
    }

    #endregion
}
