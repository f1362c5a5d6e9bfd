using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Ancestry.Daisy.Program;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
using MELSALIO.PSxBuilder.ProductCatalog.RuleEngine;
using IFieldStatus = MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field.IFieldStatus;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    /// <summary>
    ///     The field model contains the informations for a field
    /// </summary>
    public abstract class FieldModel : DynamicPropertyList, IFieldConfigurationModel, IFieldStatus, IVisibility
    {
        #region Members

        private IFieldAssociation _association;
        private bool _isReadOnly;
        private List<IFieldConfigurationModel> _usedFields = new List<IFieldConfigurationModel>();
        private Dictionary<IProduct, bool> _allowedProducts = new Dictionary<IProduct, bool>();
        private IEnumerable<IProduct> _savedAllowedProductList = new List<IProduct>();
        private bool _isVisible = true;
        private IRuleResult _lastFilteredQueryResult = null;
        private IRuleResult _lastUpperLimitQueryResult = null;
        /// <summary>
        /// The default limit applies until an upper limit query succeeds.
        /// </summary>
        private int _upperLimit = 1024;
        private bool _anyProductCanBeDisplayed = true;

        #endregion Members

        #region Constructors

        /// <summary>
        ///     The default constructor
        /// </summary>
        /// <param name="association">The related catalog configuration association</param>
        protected FieldModel(IFieldAssociation association)
        {
            _association = association;
        }

        /// <summary>
        /// The empty constructor used to have an IDynamic property constructor working.
        /// </summary>
        // ReSharper disable once EmptyConstructor
        protected FieldModel()
        {
            //Empty constructor for serialization purpose
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the allowed products.
        /// When setting the product, the Visibility and Editability of the field is also updated
        /// </summary>
        /// <value>
        /// The allowed product list.
        /// </value>
        [XmlIgnore]
        public Dictionary<IProduct, bool> AllowedProducts
        {
            get {
                return _allowedProducts;
            }
            set
            {
                _allowedProducts = value;
            }
        }

        /// <summary>
        ///  Does current field defines running filters ?
        /// </summary>
        /// <returns>True if current field has running filter(s) </returns>
        [XmlIgnore]
        public bool HasProductFilter
        {
            get
            {
                if (_allowedProducts != null)
                    return _allowedProducts.Any(pair => pair.Value==false);
                return false;
            }
        }


        /// <summary>
        /// Gets or sets name of field
        /// </summary>
        [XmlAttribute("Name")]
        [DefaultValue(null)]
        public virtual string Name
        {
            get
            {
                if (_association != null)
                {
                    return _association.Field;
                }
                return null;
            }
            set
            {
                if (value == null) return;

                try
                {
                    // The association is looked up from the current area, group and category held
                    // by ControlUnitConfigurationModel, so the Name must be set while those point
                    // to this field's place, e.g. during deserialization.
                    _association = CatalogManager.Instance.GetCatalog<PACCatalog>().GetFieldAssociationFrom(ControlUnitConfigurationModel.CurrentArea,
                        ControlUnitConfigurationModel.CurrentGroup, ControlUnitConfigurationModel.CurrentCategory,
                        value);

                    ControlUnitConfigurationModel.CurrentField = value;

                }
                catch (ArgumentException ex)
                {
                    ApplicationContext.Logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        ///     Gets the catalog  association relative to this field
        /// </summary>
        [XmlIgnore]
        public IFieldAssociation Association => _association;

        /// <summary>
        /// Get the data Query
        /// </summary>
        [XmlIgnore]
        public string DataQuery
        {
            get
            {
                // Whitespace-only values count as unset and fall through to the meta model's
                // value.
                if (string.IsNullOrWhiteSpace(_association.DataQuery))
                {
                    return _association.MetaModel.DataQuery;
                }
                return _association.DataQuery;
            }
        }
        
        /// <summary>
        ///     Gets or sets the upper limit value for the field
        /// </summary>
        [XmlIgnore]
        public virtual int UpperValue
        {
            get { return _upperLimit; }
            set { _upperLimit = value; }
        }

        /// <summary>
        ///     Gets the fallback value associated to this field.
        /// </summary>
        [XmlIgnore]
        public string FallbackValue
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_association.FallbackValue))
                {
                    return _association.MetaModel.FallbackValue;
                }
                return _association.FallbackValue;
            }
        }

        /// <summary>
        /// The delegate for notifying a field state change.
        /// </summary>
        [XmlIgnore]
        public FieldDelegate ChangedDelegate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets used fields.
        /// </summary>
        /// <value>
        /// The used fields.
        /// </value>
        [XmlIgnore]
        public List<IFieldConfigurationModel> UsedFields {
            get { return _usedFields; }
            set { _usedFields = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [upper limit value is set].
        /// </summary>
        /// <value>
        /// <c>true</c> if [upper limit value is set]; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool UpperLimitValueIsSet { get; set; }

        /// <summary>
        /// Gets the upper limit tooltip.
        /// </summary>
        /// <value>
        /// The upper limit tooltip.
        /// </value>
        [XmlIgnore]
        public string UpperLimitTooltip
        {
            get
            {
                if (Association == null)
                {
                    return string.Empty;
                }

                return Association.UpperLimitTooltip;
                
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether Field is readonly.
        /// </summary>
        [XmlIgnore]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            // Any assignment raises a value notification, even when the value does not change.
            set { _isReadOnly = value; NotifyValueChanged(); }
        }

        /// <summary>
        /// Gets or sets the field visibility.
        /// </summary>
        [XmlIgnore]
        public bool IsVisible
        {
            get
            {
                // A field is hidden either by its visibility query or when the filter leaves no
                // product to display; setting IsVisible to true cannot override the second case.
                return _isVisible && _anyProductCanBeDisplayed;
            }
            set
            {
                // Raising notifications only on an actual change keeps a notification loop from
                // starting through ChangedDelegate.
                if (value == _isVisible) return;
                _isVisible = value;
                NotifyStatusChanged();
            }
        }

        #endregion Properties


        /// <summary>
        /// Updates the visibility according to a visibility query
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="extractAssociationsOnly">if set to <c>true</c> [extract field associations only].</param>
        /// <returns></returns>
        public bool UpdateVisibility(IDictionary<string, object> context = null, bool extractAssociationsOnly = false)
        {
            // A field with no visibility query always counts as visible, and IsVisible is left
            // untouched in that case.
            if (string.IsNullOrWhiteSpace(_association.VisibilityConditionQuery)) //No trigger to compute
            {
                return true;
            }
            

            // Only a ContextBundle is accepted as a context; any other non-null dictionary throws
            // ArgumentException rather than being wrapped.
            var rulecontext = context as ContextBundle;
            if (context != null && rulecontext == null)  //Invalide context
            {
                throw new ArgumentException("context"); //Invalid context
            }

            if (rulecontext == null)
            {
                rulecontext = new ContextBundle();
                rulecontext["UsedInputFieldList"] = _usedFields;//Assessing criterias
            }

           
            var result = RuleEngine.Engine.GetInstance().Execute(_association.VisibilityConditionQuery,
                CatalogManager.Instance.GetCatalog<PACCatalog>(), rulecontext);

            // In extraction mode the rule result is not applied to IsVisible; only the
            // association's list of used field associations grows, and Union drops duplicates.
            if (extractAssociationsOnly)
            {
                // The cast assumes the engine always attaches "UsedOutputAssociationList" when
                // extracting; there is no ContainsKey guard here, unlike in Filter and
                // UpdateUpperLimit.
                _association.UsedFieldAssociations = _association.UsedFieldAssociations.Union((List<IFieldAssociation>)result.Attachements["UsedOutputAssociationList"]).ToList();

                return result.Result;
            }

            // The attachment key is spelled "UsedOuputFieldList" here and in Filter and
            // UpdateUpperLimit; it must match the key the rule engine writes, so keep the
            // spelling.
            if (result.Attachements.ContainsKey("UsedOuputFieldList"))
            {
                _usedFields = _usedFields.Union((IEnumerable<IFieldConfigurationModel>)result.Attachements["UsedOuputFieldList"]).ToList();
            }

            // Going through the IsVisible setter raises a status notification only when the value
            // actually changes.
            IsVisible = result.Result;
            return result.Result;
        }

        /// <summary>
        /// Filters the product list according to a trigger (product filteringh query)
        /// </summary>
        public virtual void Filter(IDictionary<string, object> context = null, bool extractAssociationsOnly = false)
        {
            var rulecontext = context as ContextBundle;
            if (context != null && rulecontext == null)  //Invalide context
            {
                throw new ArgumentException("context"); //Invalid context
            }

            // The allowed-product dictionary is seeded from the cached data query result before
            // any filtering, so AllowProducts has keys to mark.
            if (!_allowedProducts.Any())
            {
                OnDataQueryExecuted(_association.DataQueryResult);
            }

            if (rulecontext == null)
            {
                rulecontext = new ContextBundle();
                rulecontext["UsedInputFieldList"] = _usedFields;
            }

            //Restore data query result to the context
            if (_association.DataQueryResult != null)
            {
                rulecontext["ProductList"] = _association.DataQueryResult.ProductList;
            }

            // The upper limit is evaluated before the triggered query's early returns, so it is
            // refreshed even when this field has no trigger or the trigger fails.
            UpdateUpperLimit(rulecontext, extractAssociationsOnly);

            if (string.IsNullOrWhiteSpace(_association.TriggeredQuery)) //No trigger to compute
            {
                return;
            }

            _lastFilteredQueryResult = RuleEngine.Engine.GetInstance().Execute(_association.TriggeredQuery,
                CatalogManager.Instance.GetCatalog<PACCatalog>(), rulecontext);

            // A failed trigger clears the stored result, so a later AllowProducts falls back to
            // the plain data query result.
            if (!_lastFilteredQueryResult.Result)
            {
                _lastFilteredQueryResult = null;
                return;
            }

            if (extractAssociationsOnly && _lastFilteredQueryResult.Attachements.ContainsKey("UsedOutputAssociationList"))
            {
                _association.UsedFieldAssociations = _association.UsedFieldAssociations.Union((List<IFieldAssociation>)_lastFilteredQueryResult.Attachements["UsedOutputAssociationList"]).ToList();

                return;
            }

            if (_lastFilteredQueryResult.Attachements.ContainsKey("UsedOuputFieldList"))
            {
                _usedFields = _usedFields.Union((IEnumerable<IFieldConfigurationModel>)_lastFilteredQueryResult.Attachements["UsedOuputFieldList"]).ToList();
            }


            // Re-applying the last explicit allow list keeps an outside restriction in force when
            // the trigger result changes.
            AllowProducts(_savedAllowedProductList);
        }

        /// <summary>
        /// Updates the upper limit according to a trigger (upper limit query)
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="extractAssociationsOnly">if set to <c>true</c> [extract associations only].</param>
        public virtual void UpdateUpperLimit(IDictionary<string, object> context = null, bool extractAssociationsOnly = false)
        {
            if (string.IsNullOrWhiteSpace(_association.UpperLimitQuery)) //No trigger to compute
            {
                return;
            }

            // The direct cast throws InvalidCastException if a caller passes a non-ContextBundle
            // dictionary; a null context goes through as null.
            _lastUpperLimitQueryResult = RuleEngine.Engine.GetInstance().Execute(_association.UpperLimitQuery,
                    CatalogManager.Instance.GetCatalog<PACCatalog>(), (ContextBundle)context);

            // On a failed query the previous UpperValue and UpperLimitValueIsSet stay as they
            // were.
            if (!_lastUpperLimitQueryResult.Result)
            {
                _lastUpperLimitQueryResult = null;
                return;
            }

            //Extract association only, used things for UI (listing minimal configurations)
            if (extractAssociationsOnly)
            {
                if (_lastUpperLimitQueryResult.Attachements.ContainsKey("UsedOutputAssociationList"))
                {
                    _association.UsedFieldAssociations = _association.UsedFieldAssociations.Union((List<IFieldAssociation>)_lastUpperLimitQueryResult.Attachements["UsedOutputAssociationList"]).ToList();
                }
                return;
            }

            if (_lastUpperLimitQueryResult.Attachements.ContainsKey("UsedOuputFieldList"))
            {
                _usedFields = _usedFields.Union((IEnumerable<IFieldConfigurationModel>)_lastUpperLimitQueryResult.Attachements["UsedOuputFieldList"]).ToList();
            }

            OnUpperLimitQueryExecuted(_lastUpperLimitQueryResult);
        }

        /// <summary>
        ///     Executes the field's datquery to gets its product list Catalog.CatalogQuery
        /// </summary>
        public bool ExecuteDataQuery()
        {
            // Once a data query result is cached on the association it is reused and the query is
            // not run again; the return value only reports whether that result holds any products.
            if (_association.DataQueryResult != null)
            {
                return _association.DataQueryResult != null && _association.DataQueryResult.ProductList != null && _association.DataQueryResult.ProductList.Count != 0;
            }

            if (string.IsNullOrWhiteSpace(DataQuery))
            {
                return _association.DataQueryResult != null && _association.DataQueryResult.ProductList != null && _association.DataQueryResult.ProductList.Count != 0;
            }

            // The flag asks the catalog engine to skip criteria calculation, since this run is not
            // tied to a UI.
            var context = new ContextBundle { //No UI involved for executing the queryInformation
                { "DISABLE_CRITERIA_CALCULATION", true }
            };
            _association.DataQueryResult = GenericCatalog.Engine.Execute(DataQuery, CatalogManager.Instance.GetCatalog<PACCatalog>().Selection, context, true);

            // A failed query leaves no cached result, so the next call runs it again.
            if (!_association.DataQueryResult.Result)
            {
                _association.DataQueryResult = null;
                return false;
            }

            OnDataQueryExecuted(_association.DataQueryResult);

            // With no argument, every product from the data query stays allowed unless a stored
            // trigger result narrows it.
            AllowProducts(); //Applying the filter

            return _association.DataQueryResult != null && _association.DataQueryResult.ProductList != null && _association.DataQueryResult.ProductList.Count != 0;

        }

        /// <summary>
        /// Resets the field to default values and notifies the value change
        /// </summary>
        public virtual void Reset()
        {
        }

        /// <summary>
        /// Allows the products corresponding to a list provided as parameter and restrict other products.
        /// </summary>
        /// <param name="products">Enumerable of products corresponding the product list to allow, if no parameter is given, all products are allowed</param>
        public virtual void AllowProducts(IEnumerable<IProduct> products = null)
        {
            IRuleResult filteredProducts = new RuleResult
            {
                Result = false,
                ProductList = null,
                Attachements = new Dictionary<string, object>()
            };

            // The trigger result takes precedence over the raw data query result, and a copy is
            // taken so that rewriting ProductList below does not change the cached result.
            var sourceList = _lastFilteredQueryResult != null ? _lastFilteredQueryResult.Copy() : _association?.DataQueryResult?.Copy();

            if (this is IAvailableProductList)
            {
                // The list is saved so that Filter can re-apply the same restriction after the
                // trigger runs again.
                var allowedProductList = products?.ToList();
                _savedAllowedProductList = allowedProductList;
                if (sourceList != null)
                {
                    // build a list of products to allow
                    var originalProductList = _allowedProducts.Keys.ToList(); // not changed by rule
                    foreach (var product in originalProductList)
                    {
                        // A product stays allowed only if its Reference appears in the source list
                        // and also in the allow list, where a null or empty allow list allows
                        // everything. Example: source {A,B,C} with allow list {B} gives A=false,
                        // B=true, C=false.
                        _allowedProducts[product] =
                            sourceList.ProductList != null &&
                            sourceList.ProductList.Any(p => ((IProduct)p).Reference == product.Reference) &&
                            (allowedProductList == null || allowedProductList.Count == 0 ||
                             allowedProductList.Any(fp => fp.Reference == product.Reference));
                    }

                    // define the list of products on which other rules apply
                    sourceList.ProductList = _allowedProducts.Where(pair => pair.Value).Select(pair => pair.Key).Cast<IDynamicPropertyList>().ToList();
                    filteredProducts = sourceList;
                }

                // If sourceList is null, filteredProducts still has a null ProductList, so no
                // product can be displayed.
                _anyProductCanBeDisplayed = filteredProducts.ProductList != null && filteredProducts.ProductList.Any();
            }
            else
            {
                // if the result of associated rule is OK, the result provided by next rule must not be taken into account
                // e.g : if voltage list is limited to 400 volt compatible products, the next rule must not provide all products of the list
                // because some product have voltage set to 230 volt
                if (sourceList != null)
                {
                    filteredProducts = sourceList;
                }
            }

            OnFilteredQueryExecuted(filteredProducts);
        }

        /// <summary>
        /// Determines whether is product filtered.
        /// </summary>
        /// <param name="product">The product.</param>
        public bool IsProductAllowed(IProduct product)
        {
            // This tests only whether the Reference is a key of the dictionary, not whether its
            // flag is true, so a filtered-out product still returns true.
            return product != null && _allowedProducts.Keys.Any(p => p.Reference == product.Reference);
        }

        /// <summary>
        /// Initializes the specified field using the current field.
        /// </summary>
        /// <param name="target">The field to initialize with the current field information. (Association must be the sames as current).</param>
        protected void CopyTo(IFieldConfigurationModel target)
        {
            // The dictionary and the used-field list are assigned, not copied, so the source and
            // the target share and mutate the same instances.
            target.AllowedProducts = AllowedProducts;
            target.IsVisible = IsVisible;
            target.IsReadOnly = IsReadOnly;
            target.UsedFields = UsedFields;
            target.UpperLimitValueIsSet = UpperLimitValueIsSet;
            target.UpperValue = UpperValue;
        }

        /// <summary>
        ///     Notifies that the field value has changed
        /// </summary>
        public void NotifyValueChanged()
        {

            OnValueChanged();

            ChangedDelegate?.Invoke(this);
        }

        /// <summary>
        ///     Notifies that the field current state has changed
        /// </summary>
        protected void NotifyStatusChanged()
        {
            OnStatusChanged();

            ChangedDelegate?.Invoke(this);
        }

        /// <summary>
        /// Called when a fields value has changed.
        /// </summary>
        protected virtual void OnValueChanged()
        {
        }

        /// <summary>
        /// Called when a fields status has changed.
        /// </summary>
        protected virtual void OnStatusChanged()
        {
        }

        /// <summary>
        /// Called when the data query has been executed.
        /// </summary>
        /// <param name="ruleResult">The rule result.</param>
        public virtual void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            SetupAllowedProducts(ruleResult);
        }

        /// <summary>
        /// Setups the possible products.
        /// </summary>
        /// <param name="ruleResult">The rule result.</param>
        public void SetupAllowedProducts(IRuleResult ruleResult)
        {
            if (_association.DataQueryResult != null &&
                _association.DataQueryResult.ProductList != null &&
                _association.DataQueryResult.ProductList.Count != 0)
            {
                // Rebuilding the dictionary marks every product allowed again and discards earlier
                // filtering. It reads the cached association result, not the ruleResult argument,
                // and duplicate product keys make ToDictionary throw.
                _allowedProducts = _association.DataQueryResult.ProductList.ToDictionary<IDynamicPropertyList, IProduct, bool>(product => (IProduct)product, product => true);
            }
        }

        /// <summary>
        /// Called when the filtered query has been exectued
        /// </summary>
        /// <param name="ruleResult">The rule result.</param>
        public virtual void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            if (ruleResult != null && ruleResult.ProductList != null)
            {
                bool hasOneProduct = ruleResult.ProductList.Any();
            }
        }

        /// <summary>
        /// Called when the upper limit query has been executed.
        /// </summary>
        /// <param name="ruleResult">The rule result.</param>
        public virtual void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            // The flag is set before parsing, so it is true even when the value cannot be read.
            UpperLimitValueIsSet = true;
            try
            {
                // A missing "ReturnedValue" key throws inside the try and is only logged, but the
                // catch block then reads the same key again and throws once more.
                var val = (string)ruleResult.Attachements["ReturnedValue"];

                int value = 0;
                // An unparsable string yields 0, so UpperValue becomes 0 rather than keeping its
                // previous limit.
                int.TryParse(val, out value);

                UpperValue = value;
            }
            catch (Exception)
            {
                ApplicationContext.Logger.Error("Cannot parse value {0} !", ruleResult.Attachements["ReturnedValue"]);
            }
        }

        /// <summary>
        /// Determines whether the current value is set to the default one
        /// </summary>
        [XmlIgnore]
        public abstract bool IsDefault { get; }

        /// <summary>
        /// Applies the default value.
        /// </summary>
        public abstract void ApplyDefaultValue();

        /// <summary>
        /// Makes a copy of the current field
        /// </summary>
        /// <param name="association">The optionnal association parameter</param>
        /// <returns>The field copy</returns>
        public abstract IFieldConfigurationModel Duplicate(IFieldAssociation association = null);
    }
}
