#region Using Directives

#endregion

namespace ALVATRO.ToolPattern.Presentation.Validation
{
	/// <summary>
	/// Defines the accessor to the wrapped object.
	/// </summary>
    internal interface IWrappedObjectAccessor
    {
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Value.</returns>
        object GetValue(string propertyName);


		/// <summary>
		/// Sets the value.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
        void SetValue(string propertyName, object value);
    }
}
