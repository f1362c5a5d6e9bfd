/*
 * Evaluates rule-statement criteria against a product scope, with each public method bound by its
 * Matches pattern to the statement text it handles. The comparison methods first look the criteria
 * name up as a public property on the scope's runtime type through reflection and compare that
 * value's string form. When no such property exists, they search the scope's PropertyList entries
 * by Name instead. An override is computed the same way in each check: when the context flag
 * INCLUDE_QUERY_BEING_PROCEED is true and an entry with the criteria name has IncludedWhenRequired
 * set, the check passes whatever the value. Then passes the catalog held in the context to its
 * delegate.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using MELSALIO.Common.Interface.Product;
    using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
    using MELSALIO.Common.Interface.Catalog;

    using Ancestry.Daisy.Statements;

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
        /// Binds statements such as "Voltage = 24V": group one is the criteria name and group two
        /// is the compared value.
        /// </summary>
        public const string PROPERTY_MATCH = "(\\w+) = ([\\/\\w\\s-_;,.#]*)";

        public const string PROPERTY_IS_DIFFERENT = "(\\w+) <> ([\\/\\w\\s-_;,.#]*)";

        /// <summary>
        /// Binds "Name IN (a;b)" with one capture of group two per item; items may hold any
        /// character except ';' and parentheses.
        /// </summary>
        public const string PROPERTY_IN_LIST = "(\\w+) IN \\((?:([^;()]+)|;)+\\)";

        /// <summary>
        /// Unlike the IN pattern, each item here must consist of word characters only.
        /// </summary>
        public const string PROPERTY_NOT_IN_LIST = "(\\w+) OUT \\((?:(\\w+)|;)+\\)";

        /// <summary>
        /// A word character followed by word characters, or by single separators among _ . , / -
        /// that are each followed by a word character, so "a-b" matches but a trailing or doubled
        /// separator ends the match.
        /// </summary>
        public const string SPECIAL_WORD = "(\\w(?:\\w|(?:[_.,\\/-]\\w))*)";

        public const string PROPERTY_CONTAINS = "(\\w+) CONTAINS (\\w(?:\\w|(?:[_.,\\/-]\\w))*)";

        /// <summary>
        /// Format string whose {0} takes a reference to build a "Reference &lt;&gt;" statement for
        /// the difference check.
        /// </summary>
        public const string EXCLUDE_REF = "Reference <> {0}";

        public const string CURRENT_AREA = "CURRENT_AREA";

        public const string DISABLE_CRITERIA_CALCULATION = "DISABLE_CRITERIA_CALCULATION";

        public const string CRITERIA_EQUALS_FIELD = "(\\w+) EQUALS FIELD (\\w(?:\\w|(?:[_.,\\/-]\\w))*)";

        public const string CRITERIA_EQUALS_FIELD_WHEN = "(\\w+) EQUALS FIELD (\\w(?:\\w|(?:[_.,\\/-]\\w))*) WHEN (\\w+)";

        public const string CRITERIA_ONLY_WHEN_FIELD = "ONLY WHEN FIELD (\\w(?:\\w|(?:[_.,\\/-]\\w))*) = (\\w+)";

        [Matches(PROPERTY_CONTAINS)]
        public bool CheckCriteriaContains(string property, string value)
        {
            // GetProperty looks up a public property by exact name; an unknown name falls through
            // to the final false.
            PropertyInfo propertyInfo = this.Scope.GetType().GetProperty(property);

            if (propertyInfo != null)
            {
                // Array-type errors are thrown to the caller, since this method has no try/catch
                // unlike the other checks.
                if (!propertyInfo.PropertyType.IsArray)
                {
                    throw new System.InvalidOperationException("CONTAINS can only be applied on an array.");
                }

                object propertyValue = propertyInfo.GetValue(this.Scope);

                if (propertyValue == null)
                {
                    return false;
                }

                List<string> stringArray = new List<string>();

                if (propertyInfo.PropertyType.Equals(typeof(string[])))
                {
                    stringArray = new List<string>((string[])propertyValue);
                }
                else if (propertyInfo.PropertyType.Equals(typeof(System.Type[])))
                {
                    // Types are compared by their short Name, so an array holding System.String
                    // matches the value "String".
                    foreach (System.Type type in (System.Type[])propertyValue)
                    {
                        stringArray.Add(type.Name);
                    }
                }
                else
                {
                    throw new System.InvalidOperationException("CONTAINS can only be applied on an array of [System.String] or [System.Type].");
                }

                return stringArray.Contains(value);
            }

            return false;
        }
        
        [Matches(PROPERTY_MATCH)]
        public bool CheckMatch(string criteria, string value)
        {
            try
            {
                // Computed before either lookup path so the override test can be shared by both.
                bool IsPropertyIncludedWhenRequired = this.Scope.PropertyList.Any(p => p.Name == criteria && p.IncludedWhenRequired);
                // if the criteria is a common property
                PropertyInfo propertyInfo = this.Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));
                if (propertyInfo != null)
                {
                    string propertyValue = string.Empty;
                    object valueByProperty = propertyInfo.GetValue(this.Scope);

                    // A null property value fails before the override is considered.
                    if (valueByProperty == null)
                    {
                        return false;
                    }

                    propertyValue = valueByProperty.ToString();

                    var checkedValue = value;

                    // bool.ToString gives "True" or "False", so both sides are upper-cased to
                    // compare without regard to case; "true" against True gives "TRUE" == "TRUE".
                    if (valueByProperty is bool)
                    {
                        propertyValue = propertyValue.ToUpperInvariant();
                        checkedValue = checkedValue.ToUpperInvariant();
                    }

                    return propertyValue == checkedValue || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true);
                }

                // Entries are matched by Name and a declared Type of "bool" triggers the same case
                // folding; a bool entry with a null Value throws and the catch returns false.
                return this.Scope.PropertyList.Any(p =>
                    {
                        var scopePropertyValue = p.Value;
                        var checkedValue = value;

                        if (p.Property.Type == "bool")
                        {
                            scopePropertyValue = scopePropertyValue.ToUpperInvariant();
                            checkedValue = checkedValue.ToUpperInvariant();
                        }

                        return p.Name == criteria
                            && (scopePropertyValue == checkedValue 
                            || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true));
                    });
            }
            catch
            {
                // Any failure, such as a null PropertyList, makes the criterion not match.
                return false;
            }
        }

        [Matches(PROPERTY_IN_LIST)]
        public bool CheckCriteriaInList(string criteria, List<string> listValues)
        {
            try
            {
                bool isValid = false;

                bool IsPropertyIncludedWhenRequired = this.Scope.PropertyList.Any(p => p.Name == criteria && p.IncludedWhenRequired);
                // if the criteria is a common property
                PropertyInfo propertyInfo = this.Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));
                string propertyValue;
                if (propertyInfo != null)
                {
                    // A null property value is compared as the empty string.
                    propertyValue = (propertyInfo.GetValue(this.Scope) ?? string.Empty).ToString();
                    isValid = listValues.Contains(propertyValue) || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true);
                    return isValid;
                }

                // Entry values are split on ';' so a multi-valued entry passes when any part is
                // listed: "24V;48V" against (48V) intersects and passes. Because && binds tighter
                // than ||, the override term stands alone, but its flag already implies an entry
                // with this name exists.
                isValid = this.Scope.PropertyList.Any(
                    p =>
                    p.Name == criteria && p.Value != null && listValues.Intersect(p.Value.Split(';')).Any()
                    || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true));
                return isValid;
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
                bool IsPropertyIncludedWhenRequired = this.Scope.PropertyList.Any(p => p.Name == criteria && p.IncludedWhenRequired);
                // if the criteria is a common property
                PropertyInfo propertyInfo = this.Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));
                string propertyValue;
                if (propertyInfo != null)
                {
                    // Reflected values are compared whole, with no splitting on ';'.
                    propertyValue = (propertyInfo.GetValue(this.Scope) ?? string.Empty).ToString();
                    return !listValues.Contains(propertyValue) || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true);
                }  

                bool isValid = false;

                // Entry values are split on ';' as in the IN check. If no entry passes, the result
                // is true only when no entry carries this name at all, so an absent property
                // counts as not in the list.
                if (!this.Scope.PropertyList.Any(
                    p =>
                    p.Name == criteria && (p.Value == null || !listValues.Intersect(p.Value.Split(';')).Any())
                    || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true)))
                {
                    // Example: entry "24V" against (24V) gives no passing entry, an entry with the
                    // name exists, so the result is false.
                    isValid = !this.Scope.PropertyList.Any(
                        p => p.Name == criteria);
                }
                else
                {
                    // Reached when some entry with this name has a null Value or no listed part,
                    // e.g. "24V;48V" against (12V), or when the override applies.
                    isValid = true;
                }
                return isValid;
            }
            catch
            {
                return false;
            }
        }

        [Matches(PROPERTY_IS_DIFFERENT)]
        public bool CheckCriteriaDiff(string criteria, string value)
        {
            try
            {
                bool IsPropertyIncludedWhenRequired = this.Scope.PropertyList.Any(p => p.Name == criteria && p.IncludedWhenRequired);
                // if the criteria is a common property
                PropertyInfo propertyInfo = this.Scope.GetType().GetProperties().FirstOrDefault(p => p.Name.Equals(criteria));
                if (propertyInfo != null)
                {
                    string propertyValue = string.Empty;
                    var valueByProperty = propertyInfo.GetValue(this.Scope);

                    // A null property value throws here and the catch returns true, so it counts
                    // as different.
                    propertyValue = (valueByProperty).ToString();

                    var checkedValue = value;

                    if (valueByProperty is bool)
                    {
                        propertyValue = propertyValue.ToUpperInvariant();
                        checkedValue = checkedValue.ToUpperInvariant();
                    }

                    return propertyValue != checkedValue || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true);
                }

                // True when no entry with this name equals the value, so an absent property counts
                // as different, or when the include-when-required override applies.
                return !this.Scope.PropertyList.Any(p =>                         
                    {
                        var scopePropertyValue = p.Value;
                        var checkedValue = value;

                        // A bool entry with a null Value throws here, which also yields true.
                        if (p.Property.Type == "bool")
                        {
                            scopePropertyValue = scopePropertyValue.ToUpperInvariant();
                            checkedValue = checkedValue.ToUpperInvariant();
                        }

                        return p.Name == criteria && scopePropertyValue == checkedValue;
                        })
                    || (this.Context != null && this.Context.Get<bool>("INCLUDE_QUERY_BEING_PROCEED") && IsPropertyIncludedWhenRequired == true);
            }
            catch
            {
                // Failures count as different, the reverse of the other checks, which return
                // false.
                return true;
            }
        }

        [Matches("Then")]
        public bool Then(Func<ICatalog, bool> proceed)
        {
            // The delegate's result is ignored; this step always reports success.
            proceed(this.Context.Get<ICatalog>("CATALOG_SCOPE"));
            return true;
        }
    }
}
