/*
 * Describes one configurable field: unit labels, a fallback value, a data query, a validation
 * pattern, and the interface type that Duplicate turns into a concrete field model. The Pattern is
 * compiled into a Regex the first time Expression is read and is then cached. Duplicate asks
 * TypeHelper for the direct implementation of Interface and builds it with the field association
 * as its constructor argument.
 */
#define DEBUG
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;
using System;
using System.Text.RegularExpressions;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.MetaModel
{
    public class FieldMetaModel : MetaModelObjectBase, IFieldDefinition, IConfigurationItem, IDynamicPropertyList, IVisibility
    {
        private string _unit;
        private string _shortUnit;
        private Type _interface;
        private string _fallbackValue;
        private string _dataQuery;
        private string _pattern;
        private bool _isSerialized;
        public string Unit { get => _unit; set => _unit = value; }
        public string ShortUnit { get => _shortUnit; set => _shortUnit = value; }
        public Type Interface { get => _interface; set => _interface = value; }
        public string FallbackValue { get => _fallbackValue; set => _fallbackValue = value; }
        public string DataQuery {  get => _dataQuery; set => _dataQuery = value; }
        public string Pattern {  get => _pattern; set => _pattern = value; }

        /// <summary>
        /// Cached compiled form of Pattern; once it is set, later changes to Pattern do not rebuild
        /// it.
        /// </summary>
        private Regex _expression = null;
        private bool _expressionComputed = false;
        public Regex Expression
        {
            get
            {
                // Compiles only when Pattern is non-null, so with a null Pattern Expression
                // returns null and the check runs again on the next read. An invalid pattern makes
                // the Regex constructor throw here, not when Pattern is assigned.
                if (!_expressionComputed && _expression == null && Pattern != null)
                {
                    _expression = new Regex(Pattern);
                    _expressionComputed = true;
                }
                return _expression;
            }
        }

        public bool IsSerialized { get => _isSerialized; set => _isSerialized = value; }

        public IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // A null association is rejected because the created model receives it as its only
            // constructor argument.
            if(association == null) throw new System.ArgumentNullException("Unable to create a field model without a field association");
            var implementationType = TypeHelper.FindDirectImplementationOf(Interface);
            // Activator picks the constructor matching the association's runtime type; if the
            // implementation has none, CreateInstance throws.
            return (IFieldConfigurationModel)Activator.CreateInstance(implementationType, association);
        }
    }
}
