using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
    /// <summary>
    /// ViewModel for fields that allow a single value to be selected from many possible options
    /// e.g. LargeForceDisk choice.
    /// </summary>
    /// <typeparam name="TField">The Field type that holds the values</typeparam>
    /// <typeparam name="TValue">The Data type to be managed</typeparam>
    public class FilteredFieldWithSingleValueViewModel<TField, TValue> : FieldViewModel<TField, TValue>
        where TField : class, IFilteredFieldWithSingleValue<TValue>, IFieldConfigurationModel
    {
        /// <summary>
        /// Initializes a new instance of the FilteredFieldViewModel class.
        /// </summary>
        public FilteredFieldWithSingleValueViewModel(TField model, FieldUpdatedDelegate updateDelegate) : base(model, updateDelegate)
        {
        }

        /// <summary>
        /// List of all available options
        /// </summary>
        public IEnumerable<TValue> AvailableList
        {
            // The values are read live from the model; no copy is taken.
            get { return Data.AvailableList; }
        }

        /// <summary>
        /// List of all applicable options
        /// </summary>
        public IEnumerable<TValue> FilteredList
        {
            // No property change is raised for FilteredList, so bindings pick it up only on
            // rebinding.
            get { return Data.FilteredList; }
        }
    }
}
