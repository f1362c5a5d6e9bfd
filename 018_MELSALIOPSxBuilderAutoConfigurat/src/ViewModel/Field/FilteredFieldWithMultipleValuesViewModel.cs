using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// View model for fields that can have multiple avaialble values, and multiple filtered values.
    /// e.g. MulitpleAccessories.
    /// </summary>
    /// <typeparam name="TField">The Field type that holds the values</typeparam>
    /// <typeparam name="TValue">The Data type to be managed</typeparam>
    public class FilteredFieldWithMultipleValuesViewModel<TField, TValue > : FieldViewModel<TField, IEnumerable<TValue>>
        where TField: class, IFilteredFieldWithMultipleValues<TValue>, IFieldConfigurationModel
    {
        /// <summary>
        /// Initializes a new instance of the FilteredFieldViewModel class.
        /// </summary>
        public FilteredFieldWithMultipleValuesViewModel(TField model, FieldUpdatedDelegate updateDelegate)
            : base (model, updateDelegate)
        {
        }

        /// <summary>
        /// List of all available options
        /// </summary>
        public IEnumerable<TValue> AvailableList
        {
            // The values come straight from the model on each read, so callers get whatever
            // enumerable the model currently holds.
            get { return Data.AvailableList; }
        }

        /// <summary>
        /// List of all applicable options
        /// </summary>
        public IEnumerable<TValue> FilteredList
        {
            // No change notification is raised for this list, so a binding refreshes it only when
            // the whole view model is rebound.
            get { return Data.FilteredList; }
        }
    }
}
