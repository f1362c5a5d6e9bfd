/*
 * Keeps a field's single value alongside two optional candidate lists, the full available list and
 * a narrower filtered list, neither of which is written to XML. Both constructors start the lists
 * as null. CopyTo copies the base field state first, then gives the target its own new lists built
 * with ToList, so later changes to one field's lists do not show up in the other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    public abstract class FilteredFieldWithSingleValue<TValue> : FieldValue<TValue>, IFilteredFieldWithSingleValue<TValue>
    {
        private IEnumerable<TValue> _availableList;
        private IEnumerable<TValue> _filteredList;

        protected FilteredFieldWithSingleValue(IFieldAssociation association)
            : base(association)
        {
            FilteredList = null;
            AvailableList = null;
        }

        protected FilteredFieldWithSingleValue()
        {
            FilteredList = null;
            AvailableList = null;
        }

        [XmlIgnore]
        public IEnumerable<TValue> AvailableList
        {
            get => _availableList;
            set => _availableList = value;
        }

        [XmlIgnore]
        public virtual IEnumerable<TValue> FilteredList
        {
            get => _filteredList;
            set => _filteredList = value;
        }

        public virtual void CopyTo(IFilteredFieldWithSingleValue<TValue> target)
        {
            base.CopyTo(target);

            // A null list is skipped, so the target keeps whatever list it already had instead of
            // being set to null.
            if (AvailableList != null)
                target.AvailableList = AvailableList.ToList();

            if (FilteredList != null)
                target.FilteredList = FilteredList.ToList();
        }
    }
}
