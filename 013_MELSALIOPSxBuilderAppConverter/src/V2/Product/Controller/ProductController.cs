/*
 * Evaluates catalogue rule statements against one product's properties, as a statement controller
 * for the Ancestry.Daisy rule engine: each method marked with a Matches pattern handles the rule
 * text its regular expression fits and receives the captured groups as arguments. The object under
 * test is Scope. Each check looks first for a CLR property of that name by reflection and falls
 * back to Scope's PropertyList of named string values. Context carries state shared across one
 * evaluation. When it holds INCLUDE_QUERY_BEING_PROCEED as true, a criterion whose PropertyList
 * entry is flagged IncludedWhenRequired passes whatever its value. Then runs a follow-up function
 * on the catalog stored in Context under CATALOG_SCOPE.
 */
using Ancestry.Daisy.Statements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Controller;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Controller
{
    public class ProductController : GenericController<IDynamicPropertyList>
    {
        public const string CONFIGURATION = "configuration";

        public const string PRODUCT_LIST = "ProductList";

        public const string GET_AVAILABLE_ACCESSORIES = "Get available accessories";

        public const string GET_RECOMMENDED_ACCESSORIES = "Get recommended accessories";

        public const string CHECK_RECOMMENDED_ACCESSORIES = "Check recommended accessories";

        public const string GET_AVAILABLE_OPTIONS = "Get available options";

        public const string GET_RECOMMENDED_OPTIONS = "Get recommended options";

        public const string CHECK_RECOMMENDED_OPTIONS = "Check recommended options";

        /// <summary>
        /// Example: "Voltage = 24V" captures Voltage as the property name and 24V as the value to
        /// compare.
        /// </summary>
        public const string PROPERTY_MATCH = @"(\w+) = ([\/\w\s-_;,.#]*)";

        public const string PROPERTY_IS_DIFFERENT = @"(\w+) <> ([\/\w\s-_;,.#]*)";

        /// <summary>
        /// Example: "Color IN (Red;Blue)" captures Color, and the second group captures each
        /// semicolon-separated item, here Red and Blue.
        /// </summary>
        public const string PROPERTY_IN_LIST = @"(\w+) IN \((?:([^;()]+)|;)+\)";

        /// <summary>
        /// Same shape as the IN pattern but with OUT, and each list item must be word characters
        /// only, so an item such as "24 V" does not fit.
        /// </summary>
        public const string PROPERTY_NOT_IN_LIST = @"(\w+) OUT \((?:(\w+)|;)+\)";

        /// <summary>
        /// A word that may hold single _ . , / or - separators between word characters: "IP-65.A"
        /// is taken whole, while from "A--B" only "A" is taken.
        /// </summary>
        public const string SPECIAL_WORD = @"(\w(?:\w|(?:[_.,\/-]\w))*)";

        public const string PROPERTY_CONTAINS = @"(\w+) CONTAINS " + SPECIAL_WORD;

        /// <summary>
        /// Format string: string.Format(EXCLUDE_REF, "X1") gives "Reference &lt;&gt; X1", a
        /// statement handled by PROPERTY_IS_DIFFERENT and CheckCriteriaDiff.
        /// </summary>
        public const string EXCLUDE_REF = "Reference <> {0}";

        public const string CURRENT_AREA = "CURRENT_AREA";

        public const string DISABLE_CRITERIA_CALCULATION = "DISABLE_CRITERIA_CALCULATION";

        public const string CRITERIA_EQUALS_FIELD = @"(\w+) EQUALS FIELD " + SPECIAL_WORD;

        /// <summary>
        /// Adds a trailing WHEN word to CRITERIA_EQUALS_FIELD, e.g. "Size EQUALS FIELD Area.Width
        /// WHEN Open" yields Size, Area.Width and Open.
        /// </summary>
        public const string CRITERIA_EQUALS_FIELD_WHEN = @"(\w+) EQUALS FIELD " + SPECIAL_WORD + " WHEN (\\w+)";

        public const string CRITERIA_ONLY_WHEN_FIELD = @"ONLY WHEN FIELD " + SPECIAL_WORD + " = (\\w+)";

        /// <summary>
        /// Construct a new controller for the catalogue engine which is accessible like that
        /// 
        /// controller.[method of search]
        /// </summary>
        public ProductController()
        {
        }

        #region Patterns

        [Matches(PROPERTY_CONTAINS)]
        public bool CheckCriteriaContains(string property, string value)
        {
            // Only a public CLR property is checked here, with no PropertyList fallback and no
            // try/catch, so the exceptions thrown below reach the caller.
            PropertyInfo criteriaProperty = Scope.GetType().GetProperty(property);
            if (criteriaProperty != null)
            {
                //If property is not Array Of String or Type, exception is throw
                if (!(criteriaProperty.PropertyType.IsArray))
                {
                    throw new InvalidOperationException("CONTAINS can only be applied on an array.");
                }

                object propertyValue = criteriaProperty.GetValue(Scope);
                if (propertyValue == null)
                {
                    return false;
                }
                var valueList = new List<string>();

                // Only string[] and Type[] are accepted. For Type[] the comparison uses each
                // type's short Name, so "Device" matches typeof(Device) but a namespace-qualified
                // name does not.
                if (criteriaProperty.PropertyType.Equals(typeof(string[])))
                {
                    valueList = new List<string>((string[])propertyValue);
                }
                else if (criteriaProperty.PropertyType.Equals(typeof(Type[])))
                {
                    foreach (Type t in ((Type[])propertyValue))
                    {
                        valueList.Add(t.Name);
                    }
                }
                else
                {
                    throw new InvalidOperationException("CONTAINS can only be applied on an array of [System.String] or [System.Type].");
                }

                // Exact, case-sensitive comparison: "ip65" does not match an entry "IP65".
                return valueList.Contains(value);
            }

            return false;
        }


        [Matches(PROPERTY_MATCH)]
        public bool CheckMatch(string criteria, string value)
        {
            try
            {
                // True when Scope's PropertyList has an entry with this name flagged
                // IncludedWhenRequired; it feeds the override in both branches below.
                var includeRequired = new { IsPropertyIncludedWhenRequired = false };
                includeRequired = new { IsPropertyIncludedWhenRequired = Scope.PropertyList.Any(p => (p.Name == criteria && p.IncludedWhenRequired)) };

                // CLR properties take precedence: a PropertyList entry with the same name is
                // consulted only when Scope's type has no property of that name.
                PropertyInfo prop = Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));

                if (prop != null)
                {
                    string propValue = string.Empty;
                    object scopeValue = prop.GetValue(Scope);
                    if (scopeValue == null) return false;

                    propValue = scopeValue.ToString();
                    string valueToCompare = value;

                    // Booleans render as "True" or "False", so both sides are upper-cased: rule
                    // value "true" against a true property gives "TRUE" == "TRUE".
                    if (scopeValue is bool)
                    {
                        propValue = propValue.ToUpperInvariant();
                        valueToCompare = valueToCompare.ToUpperInvariant();
                    }

                    return  (propValue == valueToCompare ||
                            (Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired));
                }
                else
                {
                    // Dynamic fallback: passes when any entry with the matching name has an equal
                    // Value, upper-casing both sides when the entry's property type is "bool".
                    return Scope.PropertyList.Any(p =>
                    {
                        string usageValue = p.Value;
                        string valueToCompare = value;

                        if (p.Property.Type == "bool")
                        {
                            usageValue = usageValue.ToUpperInvariant();
                            valueToCompare = valueToCompare.ToUpperInvariant();
                        }

                        return p.Name == criteria && (usageValue == valueToCompare ||
                            (Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired));
                    });
                }
            }
            catch
            {
                // Any exception during lookup or comparison counts as no match.
                return false;
            }
        }

        [Matches(PROPERTY_IN_LIST)]
        public bool CheckCriteriaInList(string criteria, List<string> listValues)
        {

            try
            {
                bool result = false;

                var includeRequired = new { IsPropertyIncludedWhenRequired = false };

                includeRequired = new { IsPropertyIncludedWhenRequired = Scope.PropertyList.Any(p => (p.Name == criteria && p.IncludedWhenRequired)) };
              
                PropertyInfo prop = Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));

                // The CLR value must equal a list item exactly. Otherwise the PropertyList entry's
                // Value is split on ';' and passes on any overlap: Value "Red;Green" against
                // (Red;Blue) shares Red and passes.
                if (prop != null)
                {
                    // A null value becomes an empty string, so it passes only through an empty
                    // list item or the override.
                    string propValue = (prop.GetValue(Scope) ?? String.Empty).ToString();
                    result = listValues.Contains(propValue) ||(Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired);
                    return result;
                }
                else
                    result = Scope.PropertyList.Any(p => (p.Name == criteria && p.Value != null && p.Value.Split(';').Intersect(listValues).Any()) || (Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired));

                return result;
            }
            catch
            {
                return false;
            }
        }


        [Matches(PROPERTY_NOT_IN_LIST)]
        public bool CheckCriteriaNotInList(string criteria, List<string> listValues)
        {
            try
            {
                var includeRequired = new { IsPropertyIncludedWhenRequired = false };

                includeRequired = new { IsPropertyIncludedWhenRequired = Scope.PropertyList.Any(p => (p.Name == criteria && p.IncludedWhenRequired)) };
               
                PropertyInfo prop = Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));

                // The CLR path passes when the value is absent from the list. The PropertyList
                // path passes when a named entry has a null Value or shares no ';'-separated item
                // with the list, when the override applies, or when no entry of that name exists.
                // E.g. Value "Red;Green" against OUT (Blue) passes.
                if (prop != null)
                {
                    string propValue = (prop.GetValue(Scope) ?? String.Empty).ToString();
                    return (!listValues.Contains(propValue) ||(Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired));
                }
                else
                    return Scope.PropertyList.Any(p => p.Name == criteria && (p.Value == null || !p.Value.Split(';').Intersect(listValues).Any())) || (Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired) || !Scope.PropertyList.Any(p => p.Name == criteria);
            }
            catch
            {
                // As with IN, an error counts as failure.
                return false;
            }
        }

        [Matches(PROPERTY_IS_DIFFERENT)]
        public bool CheckCriteriaDiff(string criteria, string value)
        {
            try
            {
                var includeRequired = new { IsPropertyIncludedWhenRequired = false };

                includeRequired = new { IsPropertyIncludedWhenRequired = Scope.PropertyList.Any(p => (p.Name == criteria && p.IncludedWhenRequired)) };

                PropertyInfo prop = Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));

                // The PropertyList path negates an equality search, so it also passes when no
                // entry of that name exists; the override is OR'd outside that search.
                if (prop != null)
                {
                    string propValue = string.Empty;
                    object scopeValue = prop.GetValue(Scope);
                    // A null value throws on ToString and lands in the catch below, which returns
                    // true, so an unset property counts as different.
                    propValue = scopeValue.ToString();
                    string valueToCompare = value;

                    if (scopeValue is bool)
                    {
                        propValue = propValue.ToUpperInvariant();
                        valueToCompare = valueToCompare.ToUpperInvariant();
                    }

                    return (propValue != valueToCompare ||
                            (Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired));
                }
                else
                    return !Scope.PropertyList.Any(p =>
                    {
                        string usageValue = p.Value;
                        string valueToCompare = value;

                        if (p.Property.Type == "bool")
                        {
                            usageValue = usageValue.ToUpperInvariant();
                            valueToCompare = valueToCompare.ToUpperInvariant();
                        }

                        return p.Name == criteria && usageValue == valueToCompare;
                    }) || (Context != null && Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && includeRequired.IsPropertyIncludedWhenRequired);
            }
            catch
            {
                // Unlike the other checks, a failure here makes the criterion pass.
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Always reports success and ignores the result of proceed, which is applied to the
        /// catalog taken from Context under CATALOG_SCOPE.
        /// </summary>
        [Matches(@"Then")]
        public bool Then(Func<ICatalog,bool> proceed)
        {
            proceed(Context.Get<ICatalog>("CATALOG_SCOPE"));
            return true;
        }
    }
}
