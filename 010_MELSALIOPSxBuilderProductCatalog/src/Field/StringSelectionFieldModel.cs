/*
 * Single-choice string field whose options come from rules. A data query delivers the full option
 * list under the StringList attachment, and a later filtering query can narrow what is offered.
 * Only the data query resets AvailableList and notifies the view.
 */
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    // ============================================================================ StringSelectionFieldModel
    [XmlType("StringSelection")]
    public class StringSelectionFieldModel :
        FilteredFieldWithSingleValue<string> ,
        IStringSelectionField
    {
        // ============================================================================ Constructors
        public StringSelectionFieldModel(IFieldAssociation association)
            : base(association)
        { }

        public StringSelectionFieldModel()
        { }

        // ============================================================================ Simplification of serialisation
        [XmlAttribute]
        public override string Value
        {
            // Value forwards to the base unchanged; with XmlAttribute on this override, the
            // selected string serialises as an attribute of the StringSelection element.
            get { return base.Value; }
            set { base.Value = value; }
        }

        // ============================================================================ Data query response processing
        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            base.OnDataQueryExecuted(ruleResult);

            // --------------------------------------------------------------------- Pre-condition
            if (!ruleResult.Attachements.ContainsKey("StringList"))
            {
                // A data query without a StringList attachment stops processing here, after the
                // base handler has already run.
                throw new InvalidOperationException(@"The data query of a field [StringSelectionFieldModel] must "
                + @"return a list of strings");
            }

            var stringList = (IEnumerable<string>)ruleResult.Attachements["StringList"];

            // Affect values
            var list = stringList.ToList();
            // The attachment is materialised once, and the same List instance goes into both
            // properties, so the filtered list starts as the full set: a result of A and B gives
            // two options in each.
            AvailableList = list;
            FilteredList = list;

            // --------------------------------------------------------------------- State processing
            NotifyValueChanged(); // --- Will force update of field on view, if a rule changes the available value AFTER the view has been selected.
        }
        // ============================================================================ Filtering response immediate response processing
        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            // A missing key, a false Result or a null list leaves FilteredList as it was. For
            // example, after a data query returning A and B, a failed filter still offers A and B.
            if (ruleResult.Attachements.ContainsKey("StringList"))
            {
                var filteredList = (IEnumerable<string>)ruleResult.Attachements["StringList"];
                if (ruleResult.Result && filteredList != null)
                {
                    FilteredList = filteredList;
                }
            }
        }

        // ============================================================================ Copying
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            StringSelectionFieldModel copy = new StringSelectionFieldModel(Association);
            CopyTo(copy);
            return copy;
        }
    }
}
