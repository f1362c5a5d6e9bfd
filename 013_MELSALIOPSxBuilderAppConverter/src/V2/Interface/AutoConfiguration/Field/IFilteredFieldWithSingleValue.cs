using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /*************************************************/

    public interface IFilteredFieldWithSingleValue<TValue> : IFieldValue<TValue>, IFilteredFieldWithSingleValue
    {
        /// <summary>
        /// Aims: Contains all the possible values of the field, including values which are not available based on current element selection
        /// </summary>
        IEnumerable<TValue> AvailableList { get; set; }

        /// <summary>
        /// Aims: Contains the possible values of the field, excluding values which are not available based on current element selection
        /// </summary>
        IEnumerable<TValue> FilteredList { get; set; }


        /// <summary>
        /// Copies this field's lists and value into another single-value field of the same value
        /// type, with the same available and filtered lists.
        /// </summary>
        void CopyTo(IFilteredFieldWithSingleValue<TValue> target);
    }

    /*************************************************/

    /// <summary>
    /// Any field with a single value chosen from a list, whatever its type.
    /// </summary>
    public interface IFilteredFieldWithSingleValue
    {
    }

    /*************************************************/
}
