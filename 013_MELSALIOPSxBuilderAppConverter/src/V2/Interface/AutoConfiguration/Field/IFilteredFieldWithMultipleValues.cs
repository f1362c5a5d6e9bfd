using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
	/*************************************************/

	public interface IFilteredFieldWithMultipleValues<TValue> : IFieldValue<IEnumerable<TValue>>, IFilteredFieldWithMultipleValues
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
		/// Copies this field's lists and value into another field of the same value type, so the
		/// target ends up with the same available and filtered lists.
		/// </summary>
		void CopyTo(IFilteredFieldWithMultipleValues<TValue> target);
	}

	/*************************************************/

	/// <summary>
	/// Any field with multiple values, whatever their type.
	/// </summary>
	public interface IFilteredFieldWithMultipleValues
	{
	}

	/*************************************************/
}
