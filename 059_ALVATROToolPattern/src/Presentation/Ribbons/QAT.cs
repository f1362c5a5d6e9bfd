using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Provides access to <see cref="QAT"/> attached properties.
	/// </summary>
	public static class QAT
	{
		#region Attached properties

		/// <summary>
		/// Gets value of the 'Id' attached property.
		/// </summary>
		/// <param name="dependencyObject">The <see cref="DependencyObject"/> object to retrieve value for.</param>
		/// <returns>The value of 'Id' attached property.</returns>
		public static string GetId(DependencyObject dependencyObject)
		{
			return (string)dependencyObject.GetValue(IdProperty);
		}

		/// <summary>
		/// Sets value of the 'Id' attached property.
		/// </summary>
		/// <param name="dependencyObject">The <see cref="DependencyObject"/> object to set value for.</param>
		/// <param name="value">The value to set.</param>
		public static void SetId(DependencyObject dependencyObject, string value)
		{
			dependencyObject.SetValue(IdProperty, value);
		}

		/// <summary>
		/// Identifies the attached property 'Id'.
		/// </summary>
		public static DependencyProperty IdProperty = DependencyProperty.RegisterAttached("Id", typeof(string), typeof(QAT), new PropertyMetadata("(ID)1234567890"));

		#endregion
	}
}
