/*
 * Binds rule-statement text to catalog queries: each public method carries a regex through Matches
 * and returns the statement's truth. The methods read shared state from Context: the selected
 * package under "Profile", the configured input fields and associations, and the catalog under
 * PRODUCT_LIST. They write their results into Attachments: the product list, used fields and
 * associations, a return value, a string list and a default name. List statements resolve a type
 * name to the scope's object list and hand it, with the nested predicate, to the inherited GetAll.
 * Field statements find input fields by dotted name, record them as used, then test them or narrow
 * the product list. Successive filters intersect PRODUCT_LIST and Return Bool results are ANDed,
 * so the order of statements shapes what accumulates in Attachments.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ancestry.Daisy.Statements;
    using Common.Interface.Catalog;
    using Controller.Base;
    using PSxBuilder.Interface.Product;
    using PSxBuilder.Interface.AutoConfiguration.Field;
    using PSxBuilder.Interface.Catalog;
    using MELSALIO.Common.Interface.Product;
    using MELSALIO.Common.Utilities;

    /// <summary>
    /// Uses the inherited Scope, Context, Attachments, GetAll, Merge and GetAllCriteriaOptimized
    /// members. Attachments is the channel through which the results of one statement reach the
    /// next.
    /// </summary>
    public class GenericCatalogController : GenericController<ICatalog>
    {
        #region Regex

        /// <summary>
        /// Each pattern's capture groups line up with the method's leading parameters. For example,
        /// "Require (\d+) (\w+)" on "Require 2 Memory" yields quantity 2 and type "Memory", and the
        /// Func parameter stands for the nested statement.
        /// </summary>
        public const string GET_PRODUCT_LIST_RULE = @"Get (\w+) list";
        public const string TREAT_FILTERING_LIST_RULE = @"Filter Get (\w+) list";
        public const string TREAT_INCLUSIVE_GET_RULE = @"Include Get (\w+) list";
        public const string TREAT_IF_SELECTED_RULE = @"If Selected\((\w+)\)";
        public const string TREAT_INCLUSIVE_IF_SELECTED_RULE = @"Include If Selected\((\w+)\)";
        public const string TREAT_FILTERING_IF_SELECTED_RULE = @"Filter If Selected\((\w+)\)";
        public const string TREAT_WHEN_NOTHING_ELSE_EXPECTED = @"Filter Nothing";
        public const string THEN_RULE = @"Then";
        public const string REQUIRES_ONE_KIND_OF_PRODUCT_RULE = @"Require (\w+)";
        public const string REQUIRES_MULTIPLE_INSTANCES_OF_PRODUCT_RULE = @"Require (\d+) (\w+)";
        public const string GET_OBSOLETE_PRODUCT_LIST_RULE = @"Get obsolete";
        public const string COMPOSED_RULE = @"Composed (\w+)";
        public const string GET_DISTINCT_PROPERTY_VALUE_OF = @"Get DISTINCT (\w+) OF (\w+)";
        /// <summary>
        /// Each run of text between semicolons inside the parentheses is captured, so "Get String
        /// list (a; b)" carries "a" and " b". Blank pieces are dropped later by GetStringList.
        /// </summary>
        public const string GET_STRING_LIST = @"Get String list \((?:([^;()]+)|;)+\)";
        /// <summary>
        /// The quoted field name is the dotted Area.CategoryGroup.Category.Field path, optionally
        /// followed by a property. The compared value may hold only letters and digits.
        /// </summary>
        public const string FILTER_WHEN_FIELD_X_EQUALS_X = @"Filter When Field '([\/\w\s-_;,.#]*)' = '([a-zA-Z0-9]+)'";
        public const string RETURN_BOOL_VALUE_WHEN_FIELD_X_MATCHES = @"Return Bool (\w+) When Field '([\/\w\s-_;,.#]*)' Matches";
        public const string WHEN_FIELD_X_MATCHES = @"When Field '([\/\w\s-_;,.#]*)' Matches";
        public const string DEFAULT_X = @"Default (\w+)";
        public const string WITH_FIELD_X_RETURN_PROPERTY_Y = @"With '([\/\w\s-_;,.#]*)' Return '([\/\w\s-_;,.#]*)'";
        public const string RETURN_VALUE_Y = @"Return (\d+)";
        #endregion

        #region Const
        public const string FIELD = "Field";
        public const string AREA = "Area";

        public const string FIELD_PREFIX = "FIELD_";

        /// <summary>
        /// This key is used in two places: in Context it names the catalog that field filters start
        /// from, and in Attachments it names the current filtered result.
        /// </summary>
        public const string PRODUCT_LIST = "ProductList";
        public const string USED_INPUT_FIELD_LIST = "UsedInputFieldList";
        public const string USED_OUTPUT_FIELD_LIST = "UsedOuputFieldList";
        public const string USED_INPUT_ASSOCIATION_LIST = "UsedInputAssociationList";
        public const string USED_OUTPUT_ASSOCIATION_LIST = "UsedOutputAssociationList";
        /// <summary>
        /// A Context flag. When it is true, field statements only record the association they name
        /// and return true, without looking at fields or products.
        /// </summary>
        public const string EXTRACT_ASSOCIATIONS_ONLY = "ExtractAssociationsOnly";
        /// <summary>
        /// Holds a bool when written by Return Bool, and a string when written by the With/Return
        /// or Return N statements. The last writer wins, except that Return Bool ANDs with the
        /// value already stored.
        /// </summary>
        public const string RETURN_VALUE = "ReturnedValue";
        public const string DEFAULT_PRODUCT = "DefaultProduct";
        public const string STRING_LIST = "StringList";
        public const string EXCLUDED_LIST = "ExcludedProductList";
        public const string CRITERIA_LIST = "CriteriaList";
        #endregion

        /// <summary>
        /// Handles "Get X list". The statement is false only when X names no known type. If the
        /// scope has no objects of that type, it is true without calling GetAll; otherwise GetAll's
        /// result is returned.
        /// </summary>
        [Matches(GenericCatalogController.GET_PRODUCT_LIST_RULE)]
        public bool GetProductList(string type, Func<IDynamicPropertyList, bool> proceed)
        {
            Type t = null;

            // "Full" is not looked up as a type name. It means the Product type together with
            // every object in the scope, not a per-type list.
            if (type != "Full")
            {
                if (!TypeHelper.TryFindType(type, out t))
                {
                    return false;
                }
            }
            else
            {
                t = typeof(PSxBuilder.ProductCatalog.Product.Product);
            }

            IEnumerable<IDynamicPropertyList> list = null;

            if (type != "Full")
            {
                // A type known to TypeHelper but absent from the scope passes the statement
                // without touching Attachments.
                if (!Scope.TryGetObjectList(t, out list, true))
                {
                    return true;
                }
            }
            else
            {
                list = Scope.ObjectList;
            }

            var result = this.GetAll(proceed, list, false);

            // Criteria are computed from the product list currently in Attachments against the
            // unfiltered list. This happens only for types implementing IDynamicPropertyList, and
            // only when Context exists and lacks DISABLE_CRITERIA_CALCULATION; the result is the
            // same either way.
            if (t.GetInterfaces().Contains(typeof(IDynamicPropertyList)))
            {
                if(Context != null && !Context.ContainsKey("DISABLE_CRITERIA_CALCULATION"))
                    this.GetAllCriteriaOptimized(type, Attachments.Get<List<IDynamicPropertyList>>(PRODUCT_LIST), list.Cast<IDynamicPropertyList>().ToList());
                return result;
            }

            return result;
        }

        #region Field names

        /// <summary>
        /// Builds the dotted key all field lookups compare against. For example, Area "A",
        /// CategoryGroup "G", Category "C" and Field "F" give "A.G.C.F".
        /// </summary>
        private string ForgeFieldName(IFieldAssociation assocation)
        {
            return string.Format("{0}.{1}.{2}.{3}", assocation.Area, assocation.CategoryGroup, assocation.Category, assocation.Field);
        }

        private string ForgeFieldName(IFieldConfigurationModel field)
        {
            return this.ForgeFieldName(field.Association);
        }

        /// <summary>
        /// Strips the field's dotted key and any leading dots from the name. "A.G.C.F.Price"
        /// becomes "Price", while "A.G.C.F" alone becomes an empty string, which callers treat as
        /// having no property.
        /// </summary>
        private string ExtractFieldProperty(IFieldConfigurationModel field, string fieldName)
        {
            string property = fieldName.Replace(this.ForgeFieldName(field.Association), string.Empty);
            property = property.TrimStart('.');
            return property;
        }

        #endregion

        #region Scope

        /// <summary>
        /// Handles "Include Get X list". It resolves the type like GetProductList, returning false
        /// for an unknown type and true for a type absent from the scope. It ignores GetAll's
        /// result and always returns true after running it.
        /// </summary>
        [Matches(TREAT_INCLUSIVE_GET_RULE)]
        public bool IncludeGetList(string type, Func<IDynamicPropertyList, bool> proceed)
        {
            Type t = null;

            if (!TypeHelper.TryFindType(type, out t))
            {
                return false;
            }

            IEnumerable<IDynamicPropertyList> list = null;
            if (!Scope.TryGetObjectList(t, out list, true))
            {
                return true;
            }

            // Sets INCLUDE_QUERY_BEING_PROCEED only for the duration of the GetAll call, so
            // anything reading it during that call sees true and later statements see false.
            this.Context["INCLUDE_QUERY_BEING_PROCEED"] = true;

            this.GetAll(proceed, list, false);

            this.Context["INCLUDE_QUERY_BEING_PROCEED"] = false;

            return true;
        }
        #endregion

        #region If Selected

        /// <summary>
        /// Handles "If Selected(X)". With no package in Context the statement passes. Otherwise the
        /// package's Family must equal X exactly and its main item must satisfy the nested
        /// statement.
        /// </summary>
        [Matches(TREAT_IF_SELECTED_RULE)]
        public bool IfSelected(string type, Func<IDynamicPropertyList, bool> proceed)
        {
            var item = Context.Get<IItemPackage>("Profile");
            if (item == null)
            {
                return true;
            }

            // The && short-circuits, so the nested statement is never evaluated when the family
            // differs.
            if (item.Family == type && proceed(item.Item))
                return true;

            return false;
        }

        #endregion

        #region Nothing
        /// <summary>
        /// A statement that is always false.
        /// </summary>
        [Matches("Nothing")]
        public bool Nothing()
        {
            return false;
        }
        #endregion

        #region Filter Nothing
        /// <summary>
        /// Empties an existing product list rather than removing it, so later filters intersect
        /// with nothing. It returns false even when no list was present.
        /// </summary>
        [Matches(GenericCatalogController.TREAT_WHEN_NOTHING_ELSE_EXPECTED)]
        public bool ExceptNothing()
        {
            if (Attachments.ContainsKey(PRODUCT_LIST))
            {
                Attachments[PRODUCT_LIST] = new List<IDynamicPropertyList>();
            }
            return false;
        }
        #endregion

        #region Composed Request

        /// <summary>
        /// Handles "Composed X". The nested statement is evaluated once against the whole catalog
        /// scope rather than per item. Afterwards the product list it left in Attachments is
        /// adjusted and criteria are computed the same way GetProductList does.
        /// </summary>
        [Matches(GenericCatalogController.COMPOSED_RULE)]
        public bool ComposedRequest(string type, Func<ICatalog, bool> proceed)
        {
            Type t = null;

            if (!TypeHelper.TryFindType(type, out t))
            {
                return false;
            }

            IEnumerable<IDynamicPropertyList> list = null;
            if (!Scope.TryGetObjectList(t, out list, true))
            {
                return true;
            }


            // Stored before the nested statement runs so that code evaluated inside it can reach
            // the same scope through Context.
            this.Context["CATALOG_SCOPE"] = Scope;

            if (proceed(Scope))
            {
                if (Attachments.ContainsKey(PRODUCT_LIST))
                {
                    if (!t.GetInterfaces().Contains(typeof(IDynamicPropertyList)))
                        throw new InvalidOperationException("Cannot use Composed request when the object does not implement [IScopedObject].");

                    // When an exclusion list exists, the product list is replaced by the result of
                    // Merge over the excluded and current lists.
                    if (Attachments.ContainsKey(EXCLUDED_LIST))
                    {
                        Attachments[PRODUCT_LIST] = this.Merge(Attachments.Get<List<IDynamicPropertyList>>(EXCLUDED_LIST), Attachments.Get<List<IDynamicPropertyList>>(PRODUCT_LIST), true);
                    }

                    if (Context != null && !Context.ContainsKey("DISABLE_CRITERIA_CALCULATION"))
                        this.GetAllCriteriaOptimized(type, Attachments.Get<List<IDynamicPropertyList>>(PRODUCT_LIST), list.Cast<IDynamicPropertyList>().ToList());
                    return true;
                }
                else
                {
                    // The nested statement succeeded but produced no product list, so the composed
                    // request is false.
                    return false;
                }
            }
            return false;
        }

        #endregion Composed Request

        [Matches(GenericCatalogController.REQUIRES_ONE_KIND_OF_PRODUCT_RULE)]
        public bool GetMandatory(string type, Func<IProduct, bool> proceed)
        {
            IItemPackage profile = (IItemPackage)Context["Profile"];
            // The short name is resolved inside the namespace of the Product class. Type.GetType
            // then returns null for an unknown or unqualified-elsewhere name, which makes every
            // check below fail.
            Type ObjectType = System.Type.GetType(typeof(PSxBuilder.ProductCatalog.Product.Product).Namespace + "." + type);

            // Any single item of the named type in the selected package that satisfies the inner
            // statement meets the requirement.
            return profile.Items.Any(
                obj => ObjectType != null && ObjectType.IsInstanceOfType(obj.Item) && proceed((IProduct)obj.Item));
        }

        /// <summary>
        /// Handles "Require N X". A single package entry must satisfy all three conditions;
        /// quantities of separate entries of the same type are not added together.
        /// </summary>
        [Matches(GenericCatalogController.REQUIRES_MULTIPLE_INSTANCES_OF_PRODUCT_RULE)]
        public bool GetMandatoryMulti(int quantity, string type, Func<IProduct, bool> proceed)
        {
            Type ObjectType = System.Type.GetType(typeof(PSxBuilder.ProductCatalog.Product.Product).Namespace + "." + type);

            IItemPackage profile = (IItemPackage)Context["Profile"];

            // Uses exact type equality, unlike GetMandatory, so subclasses of the named type do
            // not count. The nested statement is evaluated before the quantity check.
            return profile.Items.Any(p => (p.Item.GetType() == ObjectType && proceed((IProduct)p.Item) && p.Quantity >= quantity));
        }

        #region Obsolete product

        /// <summary>
        /// Collects the obsolete products of the selected package and stores them as the product
        /// list. It overwrites any earlier list instead of intersecting with it.
        /// </summary>
        [Matches(GenericCatalogController.GET_OBSOLETE_PRODUCT_LIST_RULE)]
        public bool GetObsoleteProduct()
        {
            IItemPackage profile = (IItemPackage)Context["Profile"];

            var obsoleteObjects = profile.Items.Select(p => p.Item).ToList();

            // The package's own main item is checked along with its entries.
            obsoleteObjects.Add(profile.Item);

            var products = obsoleteObjects.OfType<IProduct>().Where(p => p.Obsolete).Cast<IDynamicPropertyList>().ToList();

            Attachments[PRODUCT_LIST] = products;

            // True only when at least one obsolete product was found.
            return !(products.Count() == 0);
        }
        #endregion

        #region Distinct
        /// <summary>
        /// Handles "Get DISTINCT P OF X" by running GetProductList for X and then collecting the
        /// distinct values of property P over the product list in Attachments.
        /// </summary>
        [Matches(GET_DISTINCT_PROPERTY_VALUE_OF)]
        public bool GetDistinctPropertyOf(string propertyName, string typeName, Func<IDynamicPropertyList, bool> proceed)
        {
            var result = GetProductList(typeName, proceed);
            if (!result)
            {
                return false;
            }

            var products = Attachments.Get<IEnumerable<IDynamicPropertyList>>(GenericCatalogController.PRODUCT_LIST);
            if (products == null)
            {
                return false;
            }

            // The query stays lazy, so Count and every later reader of STRING_LIST re-run the
            // projection over the same products.
            var list = products.Select(product => product.GetPropertyValue(propertyName)).Distinct();

            if (list.Count() > 0)
            {
                Attachments.Add(GenericCatalogController.STRING_LIST, list);
                return true;
            }

            return false;
        } 
        #endregion

        #region Strings list

        /// <summary>
        /// Stores the trimmed, non-blank pieces under STRING_LIST and is true when at least one
        /// remains. For example, " a", "b " and " " become "a" and "b".
        /// </summary>
        [Matches(GET_STRING_LIST)]
        public bool GetStringList(List<string> strings)
        {
            IEnumerable<string> result = strings
                .Select(value => value.Trim())
                .Where(value => !string.IsNullOrWhiteSpace(value));

            if (result.Count() > 0)
            {
                Attachments.Add(GenericCatalogController.STRING_LIST, result);
                return true;
            }

            return false;
        } 
        #endregion

        #region WhenFieldMatches

        /// <summary>
        /// Handles "Filter When Field 'N' = 'V'". The field name may carry a trailing property,
        /// unlike WhenFieldMatches. The statement is always true; its effect is on the product list
        /// in Attachments.
        /// </summary>
        [Matches(GenericCatalogController.FILTER_WHEN_FIELD_X_EQUALS_X)]
        public bool WhenFieldXEqualsX(string fieldName, string fieldValue, Func<IDynamicPropertyList, bool> proceed)
        {
            bool extractAssociationsOnly = this.Context.Get<bool>(GenericCatalogController.EXTRACT_ASSOCIATIONS_ONLY);

            if (extractAssociationsOnly)
            {
                var usedInputAssociations = this.Context.Get<IEnumerable<IFieldAssociation>>(GenericCatalogController.USED_INPUT_ASSOCIATION_LIST);
                // Associations are matched by full name, as for fields below. In extract mode
                // only the association is recorded, and no product filtering happens.
                IFieldAssociation usedInputAssociation = usedInputAssociations.SingleOrDefault(f => fieldName == this.ForgeFieldName(f) || fieldName.StartsWith(this.ForgeFieldName(f) + "."));

                List<IFieldAssociation> usedOutputAssociations = this.Attachments.Get<List<IFieldAssociation>>(GenericCatalogController.USED_OUTPUT_ASSOCIATION_LIST) ?? new List<IFieldAssociation>();
                if (!usedOutputAssociations.Contains(usedInputAssociation))
                    usedOutputAssociations.Add(usedInputAssociation);

                this.Attachments[GenericCatalogController.USED_OUTPUT_ASSOCIATION_LIST] = usedOutputAssociations;
            }

            if (extractAssociationsOnly)
                return true;

            IEnumerable<IFieldConfigurationModel> usedInputFields = this.Context.Get<IEnumerable<IFieldConfigurationModel>>(GenericCatalogController.USED_INPUT_FIELD_LIST);
            List<IDynamicPropertyList> catalog = this.Context.Get<List<IDynamicPropertyList>>(GenericCatalogController.PRODUCT_LIST);

            // The input field is matched by its full name, alone or followed by a dot, so
            // "Area.Group.Category.Field.Price" selects the field "Area.Group.Category.Field".
            // SingleOrDefault throws if two fields share that name.
            IFieldConfigurationModel usedInputField = usedInputFields.SingleOrDefault(f => fieldName == this.ForgeFieldName(f) || fieldName.StartsWith(this.ForgeFieldName(f) + "."));
            // An unknown field leaves the product list untouched and still passes.
            if (usedInputField == null)
                return true;

            // The field is recorded as used only once, however many statements name it.
            List<IFieldConfigurationModel> usedOutputFields = this.Attachments.Get<List<IFieldConfigurationModel>>(GenericCatalogController.USED_OUTPUT_FIELD_LIST) ?? new List<IFieldConfigurationModel>();
            if (!usedOutputFields.Contains(usedInputField))
                usedOutputFields.Add(usedInputField);

            this.Attachments[GenericCatalogController.USED_OUTPUT_FIELD_LIST] = usedOutputFields;

            // For a product selection field with a property, the property value is read from the
            // selected product; a field named without a property falls through to the boolean
            // check.
            string propertyName = this.ExtractFieldProperty(usedInputField, fieldName);

            string fValue = string.Empty;
            if (!string.IsNullOrEmpty(propertyName) && usedInputField is IProductPackageSelectionField)
            {
                IProduct product = Scope.GetProductFromReference<IProduct>(((IProductPackageSelectionField)usedInputField).Reference);

                if (product != null)
                    fValue = product.GetPropertyValue(propertyName);

                // When the condition fails, the whole catalog is kept, so intersecting with an
                // earlier list leaves that list unchanged. For example, with catalog {p1,p2,p3}, a
                // previous list {p1,p2} and a condition that holds with the nested filter keeping
                // {p2,p3}, the result is {p2}.
                var list = catalog.ToList();
                if (product != null && fValue == fieldValue)
                    list = catalog.Where(proceed).ToList();

                #region merge rule

                if (!Attachments.ContainsKey(GenericCatalogController.PRODUCT_LIST))
                {
                    Attachments[GenericCatalogController.PRODUCT_LIST] = list;
                }
                else
                {
                    // merge the product list with previous defined
                    var previous = (List<IDynamicPropertyList>)Attachments[GenericCatalogController.PRODUCT_LIST];

                    // Intersect keeps the order of the new list and drops duplicates.
                    Attachments[GenericCatalogController.PRODUCT_LIST] = list.Intersect(previous).ToList();
                }

                #endregion merge rule

                return true;
            }

            // For a boolean field, the catalog is narrowed by the nested statement only when the
            // field's value matches the given text.
            IBooleanField booleanField = usedInputField as IBooleanField;
            if (booleanField != null)
            {
                var list = catalog.ToList();

                // The comparison ignores case, so 'true', 'True' and 'TRUE' all match a field
                // whose value is true.
                if (booleanField.Value.ToString().ToUpperInvariant() == fieldValue.ToUpperInvariant())
                    list = catalog.Where(proceed).ToList();

                if (!Attachments.ContainsKey(GenericCatalogController.PRODUCT_LIST))
                {
                    Attachments[GenericCatalogController.PRODUCT_LIST] = list;
                }
                else
                {
                    // merge the product list with previous defined
                    var previous = (List<IDynamicPropertyList>)Attachments[GenericCatalogController.PRODUCT_LIST];

                    Attachments[GenericCatalogController.PRODUCT_LIST] = list.Intersect(previous).ToList();
                }
            }

            // Field kinds other than boolean and product selection pass without filtering.
            return true;
        }
        #endregion

        #region ReturnBoolValueWhenFieldMatches
        /// <summary>
        /// Handles "Return Bool B When Field 'N' Matches". When the field matches, B is stored as
        /// the return value, combined by AND with any value already there.
        /// </summary>
        [Matches(GenericCatalogController.RETURN_BOOL_VALUE_WHEN_FIELD_X_MATCHES)]
        public bool ReturnBoolValueWhenFieldMatches(string value, string fieldName, Func<IDynamicPropertyList, bool> proceed)
        {
            bool boolean = false;

            // Unparsable text leaves the value false.
            bool.TryParse(value, out boolean);

            // A non-matching field passes the statement and leaves RETURN_VALUE untouched. In
            // extract mode WhenFieldMatches returns true, so B is still stored.
            if (!this.WhenFieldMatches(fieldName, proceed))
                return true;

            // Once any matching statement stores false the result stays false. For example, true
            // then false gives false, and a later true cannot restore it.
            if (Attachments.ContainsKey(GenericCatalogController.RETURN_VALUE))
                boolean &= Attachments.Get<bool>(GenericCatalogController.RETURN_VALUE);

            this.Attachments[GenericCatalogController.RETURN_VALUE] = boolean;

            return true;
        }
        #endregion

        #region WithFieldReturnProperty
        /// <summary>
        /// Handles "With 'N' Return 'P'". It stores property P of the product selected in field N,
        /// and is false when the field does not match, is not a product selection, or has no
        /// product.
        /// </summary>
        [Matches(GenericCatalogController.WITH_FIELD_X_RETURN_PROPERTY_Y)]
        public bool ReturnPropertyValueOfSpecifiedField(string fieldName, string propertyName)
        {
            // With no nested statement, WhenFieldMatches returns a boolean field's value, or true
            // for a product selection that has a product. It also records the field as used.
            if (!this.WhenFieldMatches(fieldName, null))
                return false;

            bool extractAssociationsOnly = this.Context.Get<bool>(GenericCatalogController.EXTRACT_ASSOCIATIONS_ONLY);
            if (extractAssociationsOnly)
                return true;

            IEnumerable<IFieldConfigurationModel> usedInputFields = this.Context.Get<IEnumerable<IFieldConfigurationModel>>(GenericCatalogController.USED_INPUT_FIELD_LIST);
            // The field name must match exactly; no property suffix is allowed here.
            var selectedInputField = usedInputFields.SingleOrDefault(f => string.Format("{0}.{1}.{2}.{3}", f.Association.Area, f.Association.CategoryGroup, f.Association.Category, f.Association.Field) == fieldName) as IDynamicPropertyList;

            IProductPackageSelectionField inputField = selectedInputField as IProductPackageSelectionField;
            if (inputField == null)
                return false;

            IProduct product = this.Scope.GetProductFromReference<IProduct>(inputField.Reference);
            if (product == null)
                return false;

            // The value is stored as the product's property value, replacing any earlier return
            // value.
            Attachments[GenericCatalogController.RETURN_VALUE] = product.GetPropertyValue(propertyName);

            return true;
        }
        #endregion

        #region ReturnRawValue
        /// <summary>
        /// Handles "Return N". It stores the captured digits as a string, not a number, replacing
        /// any earlier return value.
        /// </summary>
        [Matches(GenericCatalogController.RETURN_VALUE_Y)]
        public bool ReturnRawValue(string value)
        {
            this.Attachments[GenericCatalogController.RETURN_VALUE] = value;
            return true;
        }
        #endregion

        #region WhenFieldMatches
        /// <summary>
        /// Handles "When Field 'N' Matches". It returns a boolean field's value, or whether the
        /// selected product satisfies the nested statement. Other field kinds are tested with the
        /// nested statement directly, or simply pass when there is none.
        /// </summary>
        [Matches(GenericCatalogController.WHEN_FIELD_X_MATCHES)]
        public bool WhenFieldMatches(string fieldName, Func<IDynamicPropertyList, bool> proceed)
        {
            bool extractAssociationsOnly = this.Context.Get<bool>(GenericCatalogController.EXTRACT_ASSOCIATIONS_ONLY);

            if (extractAssociationsOnly)
            {
                var usedInputAssociations = this.Context.Get<IEnumerable<IFieldAssociation>>(GenericCatalogController.USED_INPUT_ASSOCIATION_LIST);
                // Only the exact dotted name matches here, so 'A.G.C.F.Price' finds no
                // association. SingleOrDefault throws if two associations share a name.
                IFieldAssociation usedInputAssociation = usedInputAssociations.SingleOrDefault(f => string.Format("{0}.{1}.{2}.{3}", f.Area, f.CategoryGroup, f.Category, f.Field) == fieldName);

                List<IFieldAssociation> usedOutputAssociations = this.Attachments.Get<List<IFieldAssociation>>(GenericCatalogController.USED_OUTPUT_ASSOCIATION_LIST) ?? new List<IFieldAssociation>();
                if (!usedOutputAssociations.Contains(usedInputAssociation))
                    usedOutputAssociations.Add(usedInputAssociation);

                this.Attachments[GenericCatalogController.USED_OUTPUT_ASSOCIATION_LIST] = usedOutputAssociations;
            }

            if (extractAssociationsOnly)
                return true;

            IEnumerable<IFieldConfigurationModel> usedInputFields = this.Context.Get<IEnumerable<IFieldConfigurationModel>>(GenericCatalogController.USED_INPUT_FIELD_LIST);

            var usedInputField = usedInputFields.SingleOrDefault(f => string.Format("{0}.{1}.{2}.{3}", f.Association.Area, f.Association.CategoryGroup, f.Association.Category, f.Association.Field) == fieldName);
            // Unlike the filtering variant, an unknown field makes the statement false.
            if (usedInputField == null)
                return false;

            List<IFieldConfigurationModel> usedOutputFields = this.Attachments.Get<List<IFieldConfigurationModel>>(GenericCatalogController.USED_OUTPUT_FIELD_LIST) ?? new List<IFieldConfigurationModel>();
            if (!usedOutputFields.Contains(usedInputField))
                usedOutputFields.Add(usedInputField);

            this.Attachments[GenericCatalogController.USED_OUTPUT_FIELD_LIST] = usedOutputFields;

            // A boolean field's value is the result; the nested statement is not evaluated for it.
            IBooleanField selection = usedInputField as IBooleanField;
            if (selection != null)
            {
                return selection.Value;
            }

            IProductPackageSelectionField productSelection = usedInputField as IProductPackageSelectionField;
            if (productSelection != null)
            {
                IProduct product = Scope.GetProductFromReference<IProduct>(productSelection.Reference);

                // The nested statement runs before the product is checked for null, so it can
                // receive null. Its result is ignored when no product is found.
                bool selectionOfProduct = proceed != null && proceed(product);

                if (product != null)
                {
                    if (proceed != null)
                        return selectionOfProduct;

                    return true;
                }

                return false;
            }

            // Other field kinds are passed to the nested statement as property lists, which
            // requires the field object to implement IDynamicPropertyList.
            bool selectionOfField = proceed != null && proceed((IDynamicPropertyList)usedInputField);

            if (proceed != null)
                return selectionOfField;

            return true;
        }
        #endregion

        #region Default

        /// <summary>
        /// Stores the captured name under DEFAULT_PRODUCT, overwriting any earlier default, and
        /// always passes.
        /// </summary>
        [Matches(GenericCatalogController.DEFAULT_X)]
        public bool DefaultX(string value)
        {
            Attachments[GenericCatalogController.DEFAULT_PRODUCT] = value;
            return true;
        } 


        #endregion Default

        #region Filters

        /// <summary>
        /// Handles "Filter Get X list". It resolves the type like IncludeGetList and calls GetAll
        /// with its third argument true. It ignores GetAll's result and passes whenever the type is
        /// known.
        /// </summary>
        [Matches(TREAT_FILTERING_LIST_RULE)]
        public bool FilterGetList(string type, Func<IDynamicPropertyList, bool> proceed)
        {
            Type t = null;

            if (!TypeHelper.TryFindType(type, out t))
            {
                return false;
            }

            IEnumerable<IDynamicPropertyList> list = null;
            if (!Scope.TryGetObjectList(t, out list, true))
            {
                return true;
            }

            // The include flag is set to false before GetAll and is not changed afterwards.
            this.Context["INCLUDE_QUERY_BEING_PROCEED"] = false;

            this.GetAll(proceed, list, true);

            return true;
        }
        #endregion

    }
}
