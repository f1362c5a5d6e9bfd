using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Interface for a field with a multiple list of value
    /// </summary>
    /// <typeparam name="TValue">Generic type of the value to hold</typeparam>
    public interface IFilteredFieldWithMultipleValues<TValue> : IFilteredFieldWithMultipleValues, IFieldValue<IEnumerable<TValue>>, IFieldConfigurationModel, IFieldStatus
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
        void CopyTo(IFilteredFieldWithMultipleValues<TValue> target);
    }
}
