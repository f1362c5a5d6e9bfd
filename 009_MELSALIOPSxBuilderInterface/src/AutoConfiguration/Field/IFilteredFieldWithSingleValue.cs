using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Single-value form of the filtered field; FilteredList is narrowed from AvailableList.
    /// </summary>
    public interface IFilteredFieldWithSingleValue<TValue> : IFilteredFieldWithSingleValue, IFieldValue<TValue>, IFieldConfigurationModel, IFieldStatus
    {
        /// <summary>
        /// Gets or sets the list of available list of values
        /// </summary>
        IEnumerable<TValue> AvailableList { get; set; }

        /// <summary>
        /// Gets or sets the filtered list of values, based on Value
        /// </summary>
        IEnumerable<TValue> FilteredList { get; set; }

        /// <summary>
        /// Copies the current data to the target
        /// </summary>
        /// <param name="target">The object where to copy current data</param>
        void CopyTo(IFilteredFieldWithSingleValue<TValue> target);
    }
}
