/*
 * Places a field in the area, category group and category hierarchy. It also carries the query
 * texts, fallback value, visibility flags and last data query result that the field models read.
 * Every property is a plain get/set, except MetaModel, which only code in this assembly can
 * assign, and UsedFieldAssociations, which starts as an empty list.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.MetaModel
{
    public class FieldAssociation : DynamicPropertyList, IFieldAssociation
    {
        public FieldAssociation()
        {
            UsedFieldAssociations = new List<IFieldAssociation>();

        }
        public string Area { get; set; }
        public string CategoryGroup { get; set; }
        public string Category { get; set; }
        public string Field { get; set; }
        public IFieldDefinition MetaModel { get; internal set; }
        public string FallbackValue { get; set; }
        public bool VisibleInSelector { get; set; }
        public bool VisibleInEditor { get; set; }
        public string DataQuery { get; set; }
        public string TriggeredQuery { get; set; }
        public string VisibilityConditionQuery { get; set; }
        public string UpperLimitQuery { get; set; }
        public string UpperLimitTooltip { get; set; }
        public List<IFieldAssociation> UsedFieldAssociations { get; set; }
        /// <summary>
        /// Holds the last data query rule result and stays null until something assigns it.
        /// </summary>
        public IRuleResult DataQueryResult { get; set; }
        public bool IsShared { get; set; }
    }
}
