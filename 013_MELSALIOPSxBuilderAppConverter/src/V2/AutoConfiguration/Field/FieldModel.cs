/*
 * Holds one field's configuration state, tied to a catalog field association: which products are
 * allowed, visibility, read-only flag, upper limit, and the other fields its rule queries read.
 * The association's rule-engine queries drive that state. ExecuteDataQuery runs the data query
 * once and caches the result on the association, which seeds the allowed products. Filter runs the
 * upper limit query, then the triggered query, then reapplies the last restriction given to
 * AllowProducts. UpdateVisibility evaluates the visibility condition. With extractAssociationsOnly
 * set, the queries only merge the associations they report into Association.UsedFieldAssociations,
 * leaving field state alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using Ancestry.Daisy.Program;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    /// <summary>
    /// This abstract class holds all parameters for a field.
    /// Since this class is abstract it can not be used and has to be subclassed.
    /// </summary>
    public abstract class FieldModel : DynamicPropertyList, IFieldConfigurationModel, IFieldStatus, IVisibility
    {
        private bool _isReadOnly;
        private List<IFieldConfigurationModel> _usedFields = new List<IFieldConfigurationModel>();
        /// <summary>
        /// Maps each candidate product to whether it is currently allowed; OnDataQueryExecuted and
        /// AllowProducts rebuild it, IsProductAllowed and HasProductFilter read it.
        /// </summary>
        private Dictionary<IProduct, bool> _allowedProducts = new Dictionary<IProduct, bool>();
        /// <summary>
        /// Last restriction passed to AllowProducts; Filter reapplies it after each triggered query
        /// so the restriction survives a new result.
        /// </summary>
        private IEnumerable<IProduct> _savedProducts = new List<IProduct>();
        private bool _isVisible = true;
        private IFieldAssociation _association;
        /// <summary>
        /// Stays at 1024 until an upper limit query returns a value that parses as an integer.
        /// </summary>
        private int _upperLimit = 1024;
        /// <summary>
        /// Result of the last triggered query; once set, AllowProducts matches against its product
        /// list instead of the data query's.
        /// </summary>
        private IRuleResult _lastFilteredQueryResult;
        private IRuleResult _lastUpperLimitQueryResult;
        private FieldDelegate _changedDelegate;
        /// <summary>
        /// Becomes true whenever OnUpperLimitQueryExecuted runs, even when parsing the returned
        /// value fails.
        /// </summary>
        private bool _upperLimitQuerySetValue;

        protected FieldModel(IFieldAssociation association)
        {
            _association = association;
        }

        /// <summary>
        /// Leaves the association null until the Name setter resolves it, as happens when
        /// XmlSerializer reads the Name attribute.
        /// </summary>
        protected FieldModel()
        {
        }

        #region Abstract Members

        [XmlIgnore]
        public abstract bool IsDefault { get; }

        public abstract void ApplyDefaultValue();

        public abstract IFieldConfigurationModel Duplicate(IFieldAssociation association = null);

        #endregion

        #region Interface Implementations

        [XmlIgnore]
        public Dictionary<IProduct, bool> AllowedProducts
        {
            get { return _allowedProducts; }
            set
            {
                _allowedProducts = value;
            }
        }

        [XmlIgnore]
        public bool HasProductFilter { get { return _allowedProducts != null && _allowedProducts.Any(pair => !pair.Value); } }

        [XmlAttribute("Name"), DefaultValue(null)]
        public virtual string Name
        {
            get { return _association == null ? null : _association.Field; }
            set
            {
                // A null name is ignored and the current association is kept.
                if(value == null) return;
                try
                {
                    // The lookup depends on the static current area, group and category, so those
                    // must be set before Name is assigned; CurrentField is recorded only after a
                    // successful lookup, and an ArgumentException is logged with the old
                    // association kept.
                    _association = CatalogManager.Instance.GetCatalog<PACCatalog>().GetFieldAssociationFrom(ControlUnitConfigurationModel.CurrentArea, ControlUnitConfigurationModel.CurrentGroup, ControlUnitConfigurationModel.CurrentCategory, value);
                    ControlUnitConfigurationModel.CurrentField = value;
                }
                catch (ArgumentException e) { ApplicationContext.Logger.Error(e.Message); return;}
            }
        }

        [XmlIgnore]
        public IFieldAssociation Association
        {
            get { return _association; }
        }

        [XmlIgnore]
        public string DataQuery
        {
            // The field's own data query wins unless it is null, empty or whitespace; for example
            // a field query of "  " falls back to the metamodel's query.
            get { return !string.IsNullOrWhiteSpace(_association.DataQuery) ? _association.DataQuery : _association.MetaModel.DataQuery; }
        }

        [XmlIgnore]
        public virtual int UpperValue
        {
            get { return _upperLimit; }
            set
            {
                _upperLimit = value;
            }
        }
        
        [XmlIgnore]
        public string FallbackValue
        {
            get { return !string.IsNullOrWhiteSpace(_association.FallbackValue) ? _association.FallbackValue : _association.MetaModel.FallbackValue; }
        }

        [XmlIgnore]
        public FieldDelegate ChangedDelegate
        {
            get { return _changedDelegate; }
            set { _changedDelegate = value; }
        }

        [XmlIgnore]
        public List<IFieldConfigurationModel> UsedFields
        {
            get { return _usedFields; }
            set { _usedFields = value; }
        }

        [XmlIgnore]
        public bool UpperLimitValueIsSet
        {
            get { return _upperLimitQuerySetValue; }
            set { _upperLimitQuerySetValue = value; }
        }

        [XmlIgnore]
        public string UpperLimitTooltip
        {
            // Returns an empty string rather than null when no association exists.
            get { return Association != null ? Association.UpperLimitTooltip : string.Empty; }
        }

        [XmlIgnore]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                // Notifies on every assignment, even an unchanged value, and through the
                // value-changed path rather than the status path.
                NotifyValueChanged();
            }
        }

        [XmlIgnore]
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Skipping unchanged values keeps listeners from being called when visibility does
                // not actually change.
                if (value == _isVisible) return;

                _isVisible = value;
                NotifyStatusChanged();
            }
        }

        public bool UpdateVisibility(IDictionary<string, object> context = null, bool extractAssociationsOnly = false)
        {
            // No condition query means the field counts as visible; IsVisible itself is not
            // touched.
            if (string.IsNullOrWhiteSpace(_association.VisibilityConditionQuery)) return true;

            // Only a ContextBundle is accepted because the engine call below casts the context to
            // that type.
            if (context != null && !(context is ContextBundle)) throw new ArgumentException("context");
            if (context == null)
            {
                context = new ContextBundle();
                // A fresh context hands the engine this field's used fields as its input list.
                context["UsedInputFieldList"] = _usedFields;
            }
            IRuleResult result = Engine.GetInstance().Execute(_association.VisibilityConditionQuery, CatalogManager.Instance.GetCatalog<PACCatalog>(), (ContextBundle)context, false);

            if (extractAssociationsOnly)
            {
                // Union drops duplicates; this mode returns the condition result without changing
                // IsVisible or the used fields.
                List<IFieldAssociation> usedFieldAssociations = Association.UsedFieldAssociations.Union((List<IFieldAssociation>)result.Attachements["UsedOutputAssociationList"]).ToList();
                Association.UsedFieldAssociations = usedFieldAssociations;
                return result.Result;
            }

            if (result.Attachements.ContainsKey("UsedOuputFieldList"))
            {
                // Fields the query read are merged into the used-field list, with duplicates
                // removed by Union.
                _usedFields = _usedFields.Union((List<IFieldConfigurationModel>)result.Attachements["UsedOuputFieldList"]).ToList();
            }
            // Going through the property means listeners are notified only if the result differs
            // from the current visibility.
            IsVisible = result.Result;

            return result.Result;
        }

        public virtual void Filter(IDictionary<string, object> context = null, bool extractAssociationsOnly = false)
        {
            if (context != null && !(context is ContextBundle)) throw new ArgumentException("context");

            // When no products are mapped yet, seeds the map from the cached data query result;
            // nothing changes if that result is missing or empty.
            if (!_allowedProducts.Any()) OnDataQueryExecuted(_association.DataQueryResult);

            if (context == null)
            {
                context = new ContextBundle();
                context["UsedInputFieldList"] = _usedFields;
            }

            // Exposes the data query's products to the upper limit and triggered queries under
            // "ProductList".
            if (_association.DataQueryResult != null) context["ProductList"] = _association.DataQueryResult.ProductList;

            // Runs before the triggered-query check, so the upper limit is evaluated even for
            // fields without a triggered query.
            UpdateUpperLimit(context, extractAssociationsOnly);

            if (string.IsNullOrWhiteSpace(_association.TriggeredQuery))  return;
                
            // Kept so AllowProducts prefers this result over the data query's.
            _lastFilteredQueryResult = Engine.GetInstance().Execute(_association.TriggeredQuery, CatalogManager.Instance.GetCatalog<PACCatalog>(), (ContextBundle)context, false);

            // Returns early only when the association list is present; otherwise execution falls
            // through to the normal path below.
            if (extractAssociationsOnly && _lastFilteredQueryResult.Attachements.ContainsKey("UsedOutputAssociationList"))
            {
                List<IFieldAssociation> usedFieldAssociations = Association.UsedFieldAssociations.Union((List<IFieldAssociation>)_lastFilteredQueryResult.Attachements["UsedOutputAssociationList"]).ToList();
                Association.UsedFieldAssociations = usedFieldAssociations;
                return;
            }

            if (_lastFilteredQueryResult.Attachements.ContainsKey("UsedOuputFieldList"))
            {
                _usedFields = _usedFields.Union((List<IFieldConfigurationModel>)_lastFilteredQueryResult.Attachements["UsedOuputFieldList"]).ToList();
            }
            // Reapplies the saved restriction against the new result; a null or empty saved list
            // allows every product in the result.
            AllowProducts(_savedProducts);
        }

        public virtual void UpdateUpperLimit(IDictionary<string, object> context = null, bool extractAssociationsOnly = false)
        {
            // Without an upper limit query, UpperValue and its flag are left unchanged.
            if (string.IsNullOrWhiteSpace(_association.UpperLimitQuery))  return;

            _lastUpperLimitQueryResult = Engine.GetInstance().Execute(_association.UpperLimitQuery, CatalogManager.Instance.GetCatalog<PACCatalog>(), (ContextBundle)context, false);

            if (extractAssociationsOnly)
            {
                if (_lastUpperLimitQueryResult.Attachements.ContainsKey("UsedOutputAssociationList"))
                {
                    List<IFieldAssociation> usedFieldAssociations = Association.UsedFieldAssociations.Union((List<IFieldAssociation>)_lastUpperLimitQueryResult.Attachements["UsedOutputAssociationList"]).ToList();
                    Association.UsedFieldAssociations = usedFieldAssociations;
                }
                return;
            }

            if (_lastUpperLimitQueryResult.Attachements.ContainsKey("UsedOuputFieldList"))
            {
                _usedFields = _usedFields.Union((List<IFieldConfigurationModel>)_lastUpperLimitQueryResult.Attachements["UsedOuputFieldList"]).ToList();
            }
            OnUpperLimitQueryExecuted(_lastUpperLimitQueryResult);
        }

        public bool ExecuteDataQuery()
        {
            // The result is cached on the association, so later calls only report whether it holds
            // products, without rerunning the query.
            if (_association.DataQueryResult != null)
                return (_association.DataQueryResult != null && _association.DataQueryResult.ProductList != null && _association.DataQueryResult.ProductList.Count != 0);

            // At this point no result is cached, so a blank query always yields false.
            if (string.IsNullOrWhiteSpace(DataQuery)) 
                return (_association.DataQueryResult != null && _association.DataQueryResult.ProductList != null && _association.DataQueryResult.ProductList.Count != 0);

            var context = new ContextBundle
            {
                {"DISABLE_CRITERIA_CALCULATION", true}
            };

            // Runs on the catalog's Selection through GenericCatalog.Engine, unlike the other
            // queries, which use Engine.GetInstance with the whole catalog.
            _association.DataQueryResult = GenericCatalog.Engine.Execute(DataQuery, CatalogManager.Instance.GetCatalog<PACCatalog>().Selection, context, true);
            OnDataQueryExecuted(_association.DataQueryResult);

            // True only for a non-null, non-empty product list.
            return (_association.DataQueryResult != null && _association.DataQueryResult.ProductList != null && _association.DataQueryResult.ProductList.Count != 0);
        }

        public virtual void Reset()
        {
        }

        public virtual void AllowProducts(IEnumerable<IProduct> products = null)
        {
            // Saved before the early return so a later Filter can apply it once a data query
            // result exists.
            _savedProducts = products;
            if (_association.DataQueryResult == null || _association.DataQueryResult.ProductList == null || !_association.DataQueryResult.ProductList.Any())  return;

            // Enumerates the argument once, reusing it directly when it is already a list.
            var productList = products as IList<IProduct> ?? (products ?? Enumerable.Empty<IProduct>()).ToList();
            if (products == null || !productList.Any())
            {
                // Without a restriction every product of the current result is allowed: a result
                // of {A, B} gives {A: true, B: true}; a result without a product list leaves the
                // map empty.
                _allowedProducts.Clear();
                IRuleResult ruleResult = _lastFilteredQueryResult ?? _association.DataQueryResult;
                if(ruleResult.ProductList!=null) _allowedProducts = ruleResult.ProductList.ToDictionary(product => (IProduct)product, product => true);
            }
            else
            {
                // All known products are reset to false, then only requested products present in
                // the current result are set true: keys {A, B, C}, result {A, B}, request {B, D}
                // gives {A: false, B: true, C: false}.
                _allowedProducts = _allowedProducts.Keys.ToDictionary(key => key, key => false);
                IRuleResult ruleResult = _lastFilteredQueryResult ?? _association.DataQueryResult;
                foreach (IProduct product in productList.Where(product => ruleResult.ProductList != null && ruleResult.ProductList.Contains(product)))
                {
                    _allowedProducts[product] = true;
                }
            }

            // Reports the allowed products to the hook as a successful result with no attachments.
            OnFilteredQueryExecuted(new RuleResult()
                {
                    Result = true,
                    ProductList = _allowedProducts.Where(pair => pair.Value).Select(pair => pair.Key).Cast<IDynamicPropertyList>().ToList(),
                    Attachements = new Dictionary<string, object>()
                });
        }

        public bool IsProductAllowed(IProduct product)
        {
            if (product == null) return false;

            bool result = false;
            // An unknown product leaves the out value false, so it counts as not allowed.
            _allowedProducts.TryGetValue(product, out result);
            return result;
        }

        #endregion

        #region Shared

        #region Protected Methods

        protected void CopyTo(IFieldConfigurationModel target)
        {
            // Values are assigned in this order; when the target is a FieldModel, setting
            // IsReadOnly raises a value-changed notification and IsVisible a status notification
            // if it differs.
            target.AllowedProducts = AllowedProducts;
            target.IsVisible = IsVisible;
            target.IsReadOnly = IsReadOnly;
            target.UsedFields = UsedFields;
            target.UpperLimitValueIsSet = UpperLimitValueIsSet;
            target.UpperValue = UpperValue;
        }

        #endregion

        #region Public Methods for derived types

        /// <summary>
        /// Valuechanged should be called whenever the value of the field is changed.
        /// </summary>
        public void NotifyValueChanged()
        {
            // The hook runs before the delegate so subclass state is updated before outside
            // listeners see the change.
            OnValueChanged();

            if (_changedDelegate != null)
            {
                _changedDelegate(this);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// StatusChanged should be called when the status changed, f.e. read only, visibility,...
        /// </summary>
        protected void NotifyStatusChanged()
        {
            // As with value changes, the subclass hook runs first, then the single shared changed
            // delegate.
            OnStatusChanged();

            if (_changedDelegate != null)
            {
                _changedDelegate(this);
            }
        }

        /// <summary>
        /// Override if necessary to customize inheritor behaviour
        /// </summary>
        protected virtual void OnValueChanged()
        {
        }

        /// <summary>
        /// Override if necessary to customize inheritor behaviour
        /// </summary>
        protected virtual void OnStatusChanged()
        {
        }

        /// <summary>
        /// Override if necessary to customize inheritor behaviour
        /// </summary>
        /// <param name="ruleResult"></param>
        public virtual void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            // Reads the association's cached result rather than the argument; a non-empty list
            // replaces the map with every product allowed, an empty one leaves it as is.
            if (_association.DataQueryResult!=null && _association.DataQueryResult.ProductList!=null && _association.DataQueryResult.ProductList.Count!=0)
            {
                _allowedProducts =
                    _association.DataQueryResult.ProductList.ToDictionary(product => (IProduct)product,
                                                                       product => true);
            }
        }

        /// <summary>
        /// Override if necessary to customize inheritor behaviour
        /// </summary>
        /// <param name="ruleResult"></param>
        public virtual void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            if (ruleResult == null || ruleResult.ProductList == null || !ruleResult.ProductList.Any())
            {
            }
        }

        /// <summary>
        /// Override if necessary to customize inheritor behaviour
        /// </summary>
        /// <param name="ruleResult"></param>
        public virtual void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
        {
            // Set before parsing, so it stays true on failure while UpperValue keeps its previous
            // value.
            UpperLimitValueIsSet = true;
            try
            {
                // Expects a string under "ReturnedValue"; a missing key, a non-string value or
                // non-numeric text all end in the catch.
                UpperValue = Int32.Parse((String)ruleResult.Attachements["ReturnedValue"]);
            }
            catch (Exception)
            {
                // Logs the offending value, or null when the key is absent.
                ApplicationContext.Logger.Error("Cannot parse value {0} !", ruleResult.Attachements.ContainsKey("ReturnedValue") ? ruleResult.Attachements["ReturnedValue"] : null);
            }
        }
        #endregion

        #endregion
    }
}
