/*
 * Implements catalog rule statements: each public method is bound to a text pattern by its Matches
 * attribute, takes the pattern's captures as arguments, and returns whether the statement holds. A
 * proceed callback, where present, is applied to a candidate item and must accept it for that item
 * to count. Handlers share state through the inherited Scope (catalog object lists and product
 * lookup), Context (inputs such as the Profile, the used input fields and the extraction flag) and
 * Attachments (outputs such as the product list, used-field lists, returned value and string
 * list). When EXTRACT_ASSOCIATIONS_ONLY is set in Context, field handlers only record which field
 * associations a rule touches and do not evaluate the fields. Filtering handlers narrow the
 * PRODUCT_LIST attachment by intersecting with whatever earlier statements left there, so
 * statement order changes the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Controller
{
	public class GenericCatalogController : GenericController<ICatalog>
	{
		/// <summary>
		/// The capture is a type name resolved by TypeHelper, or the literal "Full" for the whole
		/// catalog; "Get Memory list" passes "Memory".
		/// </summary>
		public const string GET_PRODUCT_LIST_RULE = "Get (\\w+) list";
		public const string TREAT_FILTERING_LIST_RULE = "Filter Get (\\w+) list";
		public const string TREAT_INCLUSIVE_GET_RULE = "Include Get (\\w+) list";
		public const string TREAT_IF_SELECTED_RULE = "If Selected\\((\\w+)\\)";
		public const string TREAT_INCLUSIVE_IF_SELECTED_RULE = "Include If Selected\\((\\w+)\\)";
		public const string TREAT_FILTERING_IF_SELECTED_RULE = "Filter If Selected\\((\\w+)\\)";
		public const string TREAT_WHEN_NOTHING_ELSE_EXPECTED = "Filter Nothing";
		public const string THEN_RULE = "Then";
		public const string REQUIRES_ONE_KIND_OF_PRODUCT_RULE = "Require (\\w+)";
		/// <summary>
		/// Groups bind in order: "Require 2 Disk" gives quantity 2 and type "Disk".
		/// </summary>
		public const string REQUIRES_MULTIPLE_INSTANCES_OF_PRODUCT_RULE = "Require (\\d+) (\\w+)";
		public const string GET_OBSOLETE_PRODUCT_LIST_RULE = "Get obsolete";
		public const string COMPOSED_RULE = "Composed (\\w+)";

		public const string GET_DISTINCT_PROPERTY_VALUE_OF = "Get DISTINCT (\\w+) OF (\\w+)";
		/// <summary>
		/// The repeated group captures each run of characters between semicolons; GetStringList
		/// trims them afterwards.
		/// </summary>
		public const string GET_STRING_LIST = "Get String list \\((?:([^;()]+)|;)+\\)";
		/// <summary>
		/// The field name may contain slashes, dots, spaces and other punctuation, but the compared
		/// value must be letters and digits only, so "Filter When Field 'A.G.C.F.Price' = '100'"
		/// matches.
		/// </summary>
		public const string FILTER_WHEN_FIELD_X_EQUALS_X = "Filter When Field '([\\/\\w\\s-_;,.#]*)' = '([a-zA-Z0-9]+)'";
		public const string RETURN_BOOL_VALUE_WHEN_FIELD_X_MATCHES = "Return Bool (\\w+) When Field '([\\/\\w\\s-_;,.#]*)' Matches";
		public const string WHEN_FIELD_X_MATCHES = "When Field '([\\/\\w\\s-_;,.#]*)' Matches";
		public const string DEFAULT_X = "Default (\\w+)";
		public const string WITH_FIELD_X_RETURN_PROPERTY_Y = "With '([\\/\\w\\s-_;,.#]*)' Return '([\\/\\w\\s-_;,.#]*)'";
		public const string RETURN_VALUE_Y = "Return (\\d+)";


		public const string FIELD = "Field";
		public const string AREA = "Area";
		public const string FIELD_PREFIX = "FIELD_";

		/// <summary>
		/// These strings are the actual keys used in Context and Attachments; changing a value
		/// changes the key every reader of that entry must use.
		/// </summary>
		public const string PRODUCT_LIST = "ProductList";
		public const string USED_INPUT_FIELD_LIST = "UsedInputFieldList";
		public const string USED_OUTPUT_FIELD_LIST = "UsedOuputFieldList";
		public const string USED_INPUT_ASSOCIATION_LIST = "UsedInputAssociationList";
		public const string USED_OUTPUT_ASSOCIATION_LIST = "UsedOutputAssociationList";
		public const string EXTRACT_ASSOCIATIONS_ONLY = "ExtractAssociationsOnly";

		public const string RETURN_VALUE = "ReturnedValue";
		public const string DEFAULT_PRODUCT = "DefaultProduct";
		public const string STRING_LIST = "StringList";

		public const string EXCLUDED_LIST = "ExcludedProductList";
		public const string CRITERIA_LIST = "CriteriaList";

		#region Get product queries

		[Matches(GET_PRODUCT_LIST_RULE)]
		public bool GetProductList(string type, Func<IDynamicPropertyList, bool> proceed)
		{
			Type t = null;

			// "Full" skips type lookup and takes every object in Scope; a name TypeHelper cannot
			// resolve fails the statement, while a known type with no objects in scope passes it
			// without filtering.
			if (type != "Full")
			{
				if (!TypeHelper.TryFindType(type, out t))
				{
					return false;
				}
			}
			else
				t = typeof (Product.Product);


			IEnumerable<IDynamicPropertyList> objectList = null;
			if (type != "Full")
			{
				if (!Scope.TryGetObjectList(t, out objectList, checkForInheritance : true))
				{
					return true;
				}
			}
			else
				objectList = Scope.ObjectList;

		
			var result = GetAll(proceed, objectList, false);

			// GetAll's result is what the statement returns; the criteria pass only runs as a side
			// effect for types implementing IDynamicPropertyList, and only when Context exists and
			// lacks DISABLE_CRITERIA_CALCULATION.
			if (t.GetInterfaces().Contains(typeof (IDynamicPropertyList)))
			{
				bool enableCriteriaCalculation = true;
				
				if (Context != null && !Context.ContainsKey("DISABLE_CRITERIA_CALCULATION"))
					enableCriteriaCalculation = GetAllCriteriaOptimized(type, Attachments.Get<List<IDynamicPropertyList>>(PRODUCT_LIST), objectList.Cast<IDynamicPropertyList>().ToList());
				return result;
			}
			return result;
		}
		#endregion


		#region Get field queries

		/// <summary>
		/// Builds the dotted key Area.CategoryGroup.Category.Field; area A, group G, category C and
		/// field F give "A.G.C.F". Field lookups compare rule text against this key.
		/// </summary>
		private string ForgeFieldName(IFieldAssociation assocation)
		{
			return string.Format("{0}.{1}.{2}.{3}",assocation.Area, assocation.CategoryGroup, assocation.Category, assocation.Field);
		}
		
		private string ForgeFieldName(IFieldConfigurationModel field)
		{
			return ForgeFieldName(field.Association);
		}
		
		/// <summary>
		/// Removes the field's dotted key from the rule text, then leading dots, so "A.G.C.F.Price"
		/// yields "Price" and "A.G.C.F" yields an empty string.
		/// </summary>
		private string ExtractFieldProperty(IFieldConfigurationModel field, string fieldName)
		{
			var propertyName = fieldName.Replace(ForgeFieldName(field.Association), string.Empty);
			return propertyName.TrimStart('.');
		}
		
		[Matches(FILTER_WHEN_FIELD_X_EQUALS_X)]
		public bool WhenFieldXEqualsX(string fieldName, string fieldValue, Func<IDynamicPropertyList, bool> proceed)
		{
			var extraction = Context.Get<bool>(EXTRACT_ASSOCIATIONS_ONLY);
			if (extraction)
			{
				// Record the association
				var associations = Context.Get<IEnumerable<IFieldAssociation>>(USED_INPUT_ASSOCIATION_LIST);
				// Matches by prefix so the rule text may append a property after the field key;
				// SingleOrDefault throws if more than one association's key is a prefix.
				var association = associations.SingleOrDefault(f => fieldName.StartsWith(ForgeFieldName(f)));
				var outputAssociations = Attachments.Get<List<IFieldAssociation>>(USED_OUTPUT_ASSOCIATION_LIST) ?? new List<IFieldAssociation>();
				if (!outputAssociations.Contains(association))
					outputAssociations.Add(association);
				this.Attachments[USED_OUTPUT_ASSOCIATION_LIST] = outputAssociations;
			}
			// In extraction mode the statement passes after recording, without evaluating the
			// field.
			if (extraction)
				return true;
			
			
					
					var inputFields = Context.Get<IEnumerable<IFieldConfigurationModel>>(USED_INPUT_FIELD_LIST);
					var products = Context.Get<List<IDynamicPropertyList>>(PRODUCT_LIST);
			
					// An unknown field leaves the product list untouched and the statement passes.
					var field = inputFields.SingleOrDefault(f => fieldName.StartsWith(ForgeFieldName(f)));
					if (field == null)
						return true;
					// Each evaluated field is recorded once in USED_OUTPUT_FIELD_LIST.
					var outputFields = Attachments.Get<List<IFieldConfigurationModel>>(USED_OUTPUT_FIELD_LIST) ?? new List<IFieldConfigurationModel>();
					if (!outputFields.Contains(field))
						outputFields.Add(field);
					this.Attachments[USED_OUTPUT_FIELD_LIST] = outputFields;
					var propertyName = ExtractFieldProperty(field, fieldName);
					var propertyValue = string.Empty;
					// The product-selection comparison needs a property name after the field key;
					// without one, only the boolean branch below can apply.
					if (!string.IsNullOrEmpty(propertyName))
					{
						if (field is IProductPackageSelectionField)
						{
							var product = Scope.GetProductFromReference<IProduct>(
							                                                      ((IProductPackageSelectionField) field).Reference);
							
							if (product != null)
								propertyValue = product.GetPropertyValue(propertyName);
							
							// Starts from all products; only when the selected product's property
							// equals the value are products narrowed to those passing proceed, so
							// an unmet condition leaves the list unfiltered.
							var filteredProducts = products.ToList();

							if (product != null && propertyValue == fieldValue)
								filteredProducts =
									products.Where(proceed)
									        .ToList();

						
							// The first filter stores its list; later ones intersect with the
							// previous one, so previous {P1,P2} and current {P2,P3} leave {P2}.
							if (!this.Attachments.ContainsKey(PRODUCT_LIST))
								this.Attachments[PRODUCT_LIST] = filteredProducts;
							else
							{
								var previousProducts = (List<IDynamicPropertyList>) this.Attachments[PRODUCT_LIST];
								this.Attachments[PRODUCT_LIST] = filteredProducts.Intersect(previousProducts).ToList();
							}

							return true;
						}
					}
			
					if (field is IBooleanField)
						{
							var filteredProducts = products.ToList();

							// Compares case-insensitively: a true value becomes "TRUE" and matches
							// "true" or "True".
							if (((IBooleanField) field).Value.ToString().ToUpperInvariant() == fieldValue.ToUpperInvariant())
								filteredProducts =
									products.Where(proceed)
									        .ToList();
							
							if (!this.Attachments.ContainsKey(PRODUCT_LIST))
								this.Attachments[PRODUCT_LIST] = filteredProducts;
							else
							{
								var previousProducts = (List<IDynamicPropertyList>) this.Attachments[PRODUCT_LIST];
								this.Attachments[PRODUCT_LIST] = filteredProducts.Intersect(previousProducts).ToList();
							}


						}
					// The statement passes whether or not the comparison matched; its only effect
					// is on PRODUCT_LIST.
					return true;
		

		}

		#endregion

		#region Return / Value manipulation

		[Matches(RETURN_BOOL_VALUE_WHEN_FIELD_X_MATCHES)]
		public bool ReturnBoolValueWhenFieldMatches(string value, string fieldName, Func<IDynamicPropertyList, bool> proceed)
		{
			var newValue = false;
			// Text that does not parse, such as "Yes", leaves newValue false.
			bool.TryParse(value, out newValue);
		
			// A non-matching field leaves any earlier RETURN_VALUE unchanged.
			if (!this.WhenFieldMatches(fieldName, proceed))
				return true;
			

			// Repeated statements AND their values: True then False stores false, and a later True
			// cannot restore it.
			if (this.Attachments.ContainsKey(RETURN_VALUE))
				newValue = newValue && Attachments.Get<bool>(RETURN_VALUE);
			this.Attachments[RETURN_VALUE] = newValue;
			return true;
		}
		
		#endregion

		#region Property value of a field
		
		[Matches(WITH_FIELD_X_RETURN_PROPERTY_Y)]
		public bool ReturnPropertyValueOfSpecifiedField(string fieldName, string propertyName)
		{
		
			// No proceed is passed, so a product field matches whenever its reference resolves to
			// a product.
			if (!this.WhenFieldMatches(fieldName, null))
				return false;


			var extraction = Context.Get<bool>(EXTRACT_ASSOCIATIONS_ONLY);
			if (extraction)
				return true;
		
			var inputFields = Context.Get<IEnumerable<IFieldConfigurationModel>>(USED_INPUT_FIELD_LIST);

			// Exact key equality, unlike the prefix match in WhenFieldXEqualsX, so the rule text
			// must name the field key alone.
			var field = inputFields.SingleOrDefault(f => string.Format("{0}.{1}.{2}.{3}",
			                                              	f.Association.Area, f.Association.CategoryGroup,
			                                              	f.Association.Category, f.Association.Field) == fieldName) as IDynamicPropertyList;

			var productField = field as IProductPackageSelectionField;
			// Fails for any field that is not a product selection, or when its product cannot be
			// found; otherwise RETURN_VALUE becomes the property's value.
			if (productField == null)
				return false;

			var product = Scope.GetProductFromReference<IProduct>(
			                                                      productField.Reference);
			if (product == null)
				return false;
			
			this.Attachments[RETURN_VALUE] = product.GetPropertyValue(propertyName);
			return true;
		}

		
		#endregion
	
		
		#region Return Value
		
		[Matches(RETURN_VALUE_Y)]
		public bool ReturnRawValue(string value)
		{
			// The pattern admits only digits, but the captured string is stored as is, overwriting
			// any earlier RETURN_VALUE.
			this.Attachments[RETURN_VALUE] = value;
			return true;
		}

		#endregion
	
		#region Branching

		[Matches(WHEN_FIELD_X_MATCHES)]
		public bool WhenFieldMatches(string fieldName, Func<IDynamicPropertyList, bool> proceed)
		{
		
			var extraction = Context.Get<bool>(EXTRACT_ASSOCIATIONS_ONLY);
			// In extraction mode the association with exactly this key is recorded once and the
			// statement passes.
			if (extraction)
			{
					// Record the association
				var associations = Context.Get<IEnumerable<IFieldAssociation>>(USED_INPUT_ASSOCIATION_LIST);
				var association = associations.SingleOrDefault(f => string.Format("{0}.{1}.{2}.{3}",
			                                                      	f.Area, f.CategoryGroup,
			                                                      	f.Category, f.Field) == fieldName);
					
				var outputAssociations = Attachments.Get<List<IFieldAssociation>>(USED_OUTPUT_ASSOCIATION_LIST) ?? new List<IFieldAssociation>();
				if (!outputAssociations.Contains(association))
					outputAssociations.Add(association);
				this.Attachments[USED_OUTPUT_ASSOCIATION_LIST] = outputAssociations;
				return true;
			}
			
			var inputFields = Context.Get<IEnumerable<IFieldConfigurationModel>>(USED_INPUT_FIELD_LIST);
		
				var field = inputFields.SingleOrDefault(f => string.Format("{0}.{1}.{2}.{3}",
			                                              	f.Association.Area, f.Association.CategoryGroup,
			                                              	f.Association.Category, f.Association.Field) == fieldName);

				// An input field with no exact key match fails the branch.
				if (field == null)
					return false;
				
				var outputFields = Attachments.Get<List<IFieldConfigurationModel>>(USED_OUTPUT_FIELD_LIST) ?? new List<IFieldConfigurationModel>();
				if (!outputFields.Contains(field))
					outputFields.Add(field);
				this.Attachments[USED_OUTPUT_FIELD_LIST] = outputFields;
			
	
				// A boolean field's own value decides the branch.
				if (field is IBooleanField)

					return ((IBooleanField) field).Value;
	
				// A product selection passes when its referenced product exists and, when proceed
				// is given, proceed accepts it.
				if (field is IProductPackageSelectionField)
				{
					
					var instance = Scope.GetProductFromReference<IProduct>(((IProductPackageSelectionField)field).Reference);
					var matched = proceed != null && proceed(instance);
					return  instance != null && (proceed == null || matched);
				}
		
			
			// Field kinds other than boolean and product selection always fail.
			return false;

		}
		
		#endregion

		#region Default product
		[Matches(DEFAULT_X)]
		public bool DefaultX(string value)
		{
			// Stores the raw capture; nothing here checks it names a product.
			this.Attachments[DEFAULT_PRODUCT] = value;
			return true;
		}
		#endregion

		#region Filter produt queries
		/// <summary>
		/// GetAll runs with its third argument true and INCLUDE_QUERY_BEING_PROCEED cleared; its
		/// result is ignored, so the statement passes whenever the type resolves.
		/// </summary>
		[Matches(TREAT_FILTERING_LIST_RULE)]
		public bool FilterGetList(string type, Func<IDynamicPropertyList, bool> proceed)
		{
			Type t = null;

			if (!TypeHelper.TryFindType(type, out t))
			{
				return false;
			}
			
			IEnumerable<IDynamicPropertyList> objectList = null;
			if (!Scope.TryGetObjectList(t, out objectList, checkForInheritance : true))
				return true;

			this.Context["INCLUDE_QUERY_BEING_PROCEED"] = false;
			GetAll(proceed, objectList, true);
			
			return true;
		}
		
		[Matches(TREAT_INCLUSIVE_GET_RULE)]
		public bool IncludeGetList(string type, Func<IDynamicPropertyList, bool> proceed)
		{
			Type t = null;

			if (!TypeHelper.TryFindType(type, out t))
			{
				return false;
			}
			
			IEnumerable<IDynamicPropertyList> objectList = null;
			if (!Scope.TryGetObjectList(t, out objectList, checkForInheritance : true))
				return true;

			// The flag is true only for the duration of the GetAll call and is reset to false
			// afterwards.
			this.Context["INCLUDE_QUERY_BEING_PROCEED"] = true;
			GetAll(proceed, objectList, false);

			Context["INCLUDE_QUERY_BEING_PROCEED"] = false;
			return true;
		}
		
		[Matches(TREAT_IF_SELECTED_RULE)]
		public bool IfSelected(string type, Func<IDynamicPropertyList, bool> proceed)
		{
		
			// Without a Profile the statement passes; otherwise it holds only when the profile's
			// Family equals the captured name and proceed accepts the profile's own Item.
			var profile = Context.Get<IItemPackage>("Profile");
			if (profile == null)
				return true;

			if (profile.Family == type)
			{
				if (proceed(profile.Item))
				{
					return true;
				}
			}
			
			return false;
		}
		
		
		[Matches("Nothing")]
		public bool Nothing()
		{
			return false;
		}
		
		[Matches(TREAT_WHEN_NOTHING_ELSE_EXPECTED)]
		public bool ExceptNothing()
		{
			// Empties an existing PRODUCT_LIST without creating one, and fails.
			if (this.Attachments.ContainsKey(PRODUCT_LIST))
				this.Attachments[PRODUCT_LIST] = new List<IDynamicPropertyList>();
			return false;
		}

	
		
		[Matches(COMPOSED_RULE)]
		public bool ComposedRequest(string type, Func<ICatalog, bool> proceed)
		{
		
			Type t = null;

			if (!TypeHelper.TryFindType(type, out t))
			{
				return false;
			}
			
			IEnumerable<IDynamicPropertyList> objectList = null;
			if (!Scope.TryGetObjectList(t, out objectList, checkForInheritance : true))
				return true;
			
			// Nested statements receive the whole catalog Scope, which is also published in
			// Context as CATALOG_SCOPE.
			this.Context["CATALOG_SCOPE"] = Scope;
			if (proceed(Scope))
			{
				
				// Passes only when the nested statements succeed and leave a PRODUCT_LIST;
				// otherwise the statement fails.
				if (this.Attachments.ContainsKey(PRODUCT_LIST))
				{
					if (!t.GetInterfaces().Contains(typeof(IDynamicPropertyList)))
						throw new InvalidOperationException("Cannot use Composed request when the object does not implement [IScopedObject].");
					// When an excluded list exists, PRODUCT_LIST is replaced by Merge's result
					// before criteria are calculated.
					if (this.Attachments.ContainsKey(EXCLUDED_LIST))
						this.Attachments[PRODUCT_LIST] = Merge(this.Attachments.Get<List<IDynamicPropertyList>>(EXCLUDED_LIST), this.Attachments.Get<List<IDynamicPropertyList>>(PRODUCT_LIST), true);
					
					if (this.Context != null && !Context.ContainsKey("DISABLE_CRITERIA_CALCULATION"))
						GetAllCriteriaOptimized(type, this.Attachments.Get<List<IDynamicPropertyList>>(PRODUCT_LIST), objectList.Cast<IDynamicPropertyList>().ToList());
					
					return true;
				}
				
			}
			
			return false;
		}
		
		#endregion
		
		#region Selection raising

		[Matches(REQUIRES_ONE_KIND_OF_PRODUCT_RULE)]
		public bool GetMandatory(string type, Func<IProduct, bool> proceed)
		{
			var profile = (IItemPackage) this.Context["Profile"];
			// The name is resolved inside the Product namespace, so "Require Disk" looks up that
			// namespace plus ".Disk"; without an assembly name Type.GetType searches only the
			// calling assembly and mscorlib. An unresolved name makes the statement fail.
			var ObjectType = Type.GetType(typeof(Product.Product).Namespace + '.' + type);
			
			// IsInstanceOfType also accepts subclasses of the resolved type.
			return profile.Items.Any(obj => ObjectType != null && ObjectType.IsInstanceOfType(obj.Item) && proceed((IProduct) obj.Item));
		}
		
		[Matches(REQUIRES_MULTIPLE_INSTANCES_OF_PRODUCT_RULE)]
		public bool GetMandatoryMulti(int quantity, string type, Func<IProduct, bool> proceed)
		{
			var profile = (IItemPackage) this.Context["Profile"];
			var ObjectType = Type.GetType(typeof(Product.Product).Namespace + '.' + type);
			
			// Unlike GetMandatory this needs the exact runtime type, and the item's Quantity must
			// reach the threshold: "Require 2 Disk" accepts Quantity 3 but not 1.
			return  profile.Items.Any(p => p.Item.GetType() == ObjectType && proceed((IProduct) p.Item) && (p.Quantity >= quantity));
				

		}
		#endregion
		
		#region Specialized request

		[Matches(GET_OBSOLETE_PRODUCT_LIST_RULE)]
		public bool GetObsoleteProduct()
		{
			var profile = (IItemPackage) this.Context["Profile"];
			var subProds = profile.Items.Select(p => p.Item).ToList();
			// The profile's own Item is checked alongside its package items.
			subProds.Add(profile.Item);
				
			var products = subProds.OfType<IProduct>().Where(p => p.Obsolete).Cast<IDynamicPropertyList>().ToList();
			// PRODUCT_LIST is overwritten even with an empty list; the statement passes only if an
			// obsolete product was found.
			this.Attachments[PRODUCT_LIST] = products;
			return products.Count() != 0;
		}
		#endregion

		#region Get certain part of a product

		[Matches(GET_DISTINCT_PROPERTY_VALUE_OF)]
		public bool GetDistinctPropertyOf(string propertyName, string typeName, Func<IDynamicPropertyList, bool> proceed)
		{
			// Reuses GetProductList to fill PRODUCT_LIST before reading property values from it.
			if (!GetProductList(typeName, proceed))
				return false;
			
			var productList = this.Attachments.Get<IEnumerable<IDynamicPropertyList>>(PRODUCT_LIST);
			if (productList == null)
				return false;
			// Stored as a deferred LINQ query, so it is evaluated again against productList each
			// time it is enumerated.
			var stringList = productList.Select(product => product.GetPropertyValue(propertyName)).Distinct();
			if (stringList.Count() > 0)
			{
				this.Attachments.Add(STRING_LIST, stringList);
				return true;
			}
			return false;
		}
		
		#endregion

		#region General Purpose

		[Matches(GET_STRING_LIST)]
		public bool GetStringList(List<string> strings)
		{
		
			// Values are trimmed and blank ones dropped, so " b " becomes "b"; the statement
			// passes if at least one value remains.
			var stringList = strings.Select(value => value.Trim()).Where(value => !string.IsNullOrWhiteSpace(value));
			if (stringList.Count() > 0)
			{
				this.Attachments.Add(STRING_LIST, stringList);
				return true;
			}
			return false;
		}
		#endregion
	}
}
