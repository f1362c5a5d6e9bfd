/*
 * Describes where one catalog field sits in the area, category group and category hierarchy and
 * how it behaves: its fallback value, whether it shows in the selector and the editor, and its
 * data, trigger, visibility and upper-limit query strings. It also carries the field definition,
 * the evaluated data query result and the other associations it uses.
 */
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.MetaModel
{
    public class FieldAssociation : DynamicPropertyList, IFieldAssociation
    {
        public FieldAssociation()
        {
            // The list starts empty rather than null, so callers can add used associations
            // straight away.
            UsedFieldAssociations = new List<IFieldAssociation>();
        }

        #region IFieldAssociation Members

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
        public IRuleResult DataQueryResult { get; set; }
        public bool IsShared { get; set; }

        #endregion
    }
}
