/*
 * A single-value string field whose choices come from rule results. The data query must attach a
 * string sequence under the key StringList, which becomes both the available and the filtered
 * list. Later filtered queries may narrow only the filtered list. Value is overridden only to
 * serialize it as an XML attribute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    [XmlType("StringSelection")]
    public class StringSelectionFieldModel : FilteredFieldWithSingleValue<string>, IStringSelectionField
    {

        public StringSelectionFieldModel(IFieldAssociation association) : base(association)
        {
        }

        public StringSelectionFieldModel() : base()
        {
        }

        [XmlAttribute]
        public override string Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        public override void OnDataQueryExecuted(IRuleResult ruleResult)
        {
            // A missing StringList attachment throws here, whereas the filtered query simply
            // ignores one.
            if (!ruleResult.Attachements.ContainsKey("StringList"))
                throw new System.InvalidOperationException(
                    $"The data query of a field [{nameof(StringSelectionFieldModel)}] must return a list of strings");

            // ToList materializes the sequence once, so AvailableList and FilteredList receive the
            // same list instance. ruleResult.Result is not checked on this path.
            var stringList = ((IEnumerable<string>)ruleResult.Attachements["StringList"]).ToList();
            AvailableList = stringList;
            FilteredList = stringList;

            NotifyValueChanged();
        }

        public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
        {
            if (ruleResult.Attachements.ContainsKey("StringList"))
            {
                var filteredList = (IEnumerable<string>)ruleResult.Attachements["StringList"];
                // A failed result or a null list leaves the previous filtered list in place.
                // AvailableList is never changed here.
                if (ruleResult.Result && filteredList != null) FilteredList = filteredList;
            }
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            var cloned = new StringSelectionFieldModel(Association);

            CopyTo(cloned);

            return cloned;
        }
    }
}
