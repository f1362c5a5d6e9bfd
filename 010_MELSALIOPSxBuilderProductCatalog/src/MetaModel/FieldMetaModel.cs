using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using System;
using System.Text.RegularExpressions;

namespace MELSALIO.PSxBuilder.ProductCatalog.MetaModel
{
    /// <summary>
    /// This class represents a field meta model.
    /// </summary>
    public class FieldMetaModel : MetaModelObjectBase, IFieldDefinition
    {
        private Regex _expression;
        private bool _expressionComputed;

        /// <summary>
        /// Gets or sets the Unit.
        /// </summary>
        public String Unit { get; set; }

        /// <summary>
        /// Gets or sets the ShortUnit.
        /// </summary>
        public String ShortUnit { get; set; }

        /// <summary>
        /// The <see cref="Type"/> of the <see cref="IFieldConfigurationModel"/> derived interface.
        /// </summary>
        public Type Interface { get; set; }

        /// <summary>
        /// Gets or sets the FallbackValue.
        /// </summary>
        public String FallbackValue { get; set; }

        /// <summary>
        /// Gets or sets the DataQuery.
        /// </summary>
        public String DataQuery { get; set; }

        /// <summary>
        /// Gets or sets the Pattern.
        /// </summary>
        public String Pattern { get; set; }

        /// <summary>
        /// Gets the Regular expression parsed from the <see cref="Pattern"/> string property
        /// </summary>
        public Regex Expression
        {
            get
            {
                // The pattern is compiled once and cached. A null Pattern leaves the flag false,
                // so it is checked again on each read.
                if (!_expressionComputed)
                {
                    if (_expression == null)
                    {
                        if (Pattern != null)
                        {
                            // An invalid Pattern throws ArgumentException here, on first read. A
                            // Pattern changed after the first compile is ignored.
                            _expression = new Regex(Pattern);
                            _expressionComputed = true;
                        }
                    }
                }

                return _expression;
            }
        }

        /// <summary>
        /// If set to true, the field value will be included in the serialisation. If set to false, the field value
        /// will not be serialized thus can be left to null.
        /// </summary>
        public Boolean IsSerialized { get; set; }

        // ================================================================================================  Methods
        public IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // A field cannot exist without an association, unlike the field models' own Duplicate,
            // which ignores it.
            if (association == null)
            {
                // The message is passed as the parameter name, because this overload takes only
                // the parameter name.
                throw new ArgumentNullException("Unable to create a field model without a field association");
            }

            // Looks for a class directly implementing Interface. It needs a constructor taking an
            // IFieldAssociation.
            Type implType = TypeHelper.FindDirectImplementationOf(Interface);
            return (IFieldConfigurationModel)Activator.CreateInstance(implType, association);
        }
    }
}
