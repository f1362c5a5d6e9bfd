namespace MELSALIO.Common.CustomControls
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Item Template Selector : Allow to select a template for the last item in a list
	/// </summary>
	public class ItemTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Selects the template.
		/// </summary>
		/// <value>
		/// The item template.
		/// </value>
		public DataTemplate ItemTemplate { get; set; }

		/// <summary>
		/// Selects the template.
		/// </summary>
		/// <value>
		/// The last item template.
		/// </value>
		public DataTemplate LastItemTemplate { get; set; }

		/// <summary>
		/// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate" /> based on custom logic.
		/// </summary>
		/// <param name="item">The data object for which to select the template.</param>
		/// <param name="container">The data-bound object.</param>
		/// <returns>
		/// Returns a <see cref="T:System.Windows.DataTemplate" /> or null. The default value is null.
		/// </returns>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The container must belong to an ItemsControl; otherwise itemsControl is null and the
			// next line throws.
			ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(container);

			// If the element is the last element of the list
			if (itemsControl.ItemContainerGenerator.IndexFromContainer(container) == (itemsControl.Items.Count - 1))
			{
				// The index is compared with the current item count, so when items are appended,
				// the old last item keeps this template until its template is selected again.
				return LastItemTemplate;
			}

			// Default to the item template
			return ItemTemplate;
		}
	}
}
