/*
 * Serves as a base for single-value fields offered from query-supplied lists. It holds
 * AvailableList and FilteredList, which are null until set, and copies them along with the base
 * field state.
 */
using System.Linq;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field
{
    public abstract class FilteredFieldWithSingleValue<TValue> :
        FieldValue<TValue>,
        IFilteredFieldWithSingleValue<TValue>
    {
        protected FilteredFieldWithSingleValue(IFieldAssociation association)
            : base(association)
        {
            FilteredList = null;
            AvailableList = null;
        }
        
        protected FilteredFieldWithSingleValue():base()
        {
            FilteredList = null;
            AvailableList = null;
        }

        [XmlIgnore]
        public IEnumerable<TValue> AvailableList { get; set; }

        [XmlIgnore]
        public virtual IEnumerable<TValue> FilteredList { get; set; }

        public virtual void CopyTo(IFilteredFieldWithSingleValue<TValue> target)
        {
            base.CopyTo(target);

            // A null list here leaves the target's list untouched instead of clearing it, and
            // non-null lists are copied with ToList so that source and target do not share them.
            if (AvailableList != null)
            {
                target.AvailableList = AvailableList.ToList();
            }
            if (FilteredList != null)
            {
                target.FilteredList = FilteredList.ToList();
            }
        }
    }
}
