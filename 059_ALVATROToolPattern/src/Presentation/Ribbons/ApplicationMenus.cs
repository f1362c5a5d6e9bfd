using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Provides access to <see cref="ApplicationMenus"/> attached properties.
	/// </summary>
	public static class ApplicationMenus
	{
		/// <summary>
		/// Gets the value of <see cref="ApplicationMenus"/> attached property.
		/// </summary>
		/// <param name="component">Component to get ribbon bar metadata from.</param>
		/// <returns>Ribbon bar metadata of specified component.</returns>
		public static IApplicationMenuMetadata GetMetadata(DependencyObject component)
		{
			// The generic type argument decides which attached slot is read, so it must match the
			// one used by SetMetadata.
			return AttachedExtensions.GetValue<IApplicationMenuMetadata>(component);
		}

		/// <summary>
		/// Sets the value of <see cref="ApplicationMenus"/> attached property.
		/// </summary>
		/// <param name="component">Component to set ribbon bar metadata to.</param>
		/// <param name="metadata">Ribbon bar metadata.</param>
		public static void SetMetadata(DependencyObject component, IApplicationMenuMetadata metadata)
		{
			AttachedExtensions.SetValue<IApplicationMenuMetadata>(component, metadata);
		}
	}
}
