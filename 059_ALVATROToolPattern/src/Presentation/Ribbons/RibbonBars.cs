using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Provides access to <see cref="RibbonBars"/> attached properties.
	/// </summary>
	public static class RibbonBars
	{
		/// <summary>
		/// Gets the value of <see cref="RibbonBars"/> attached property.
		/// </summary>
		/// <param name="component">Component to get ribbon bar metadata from.</param>
		/// <returns>Ribbon bar metadata of specified component.</returns>
		public static IRibbonBarMetadata GetMetadata(DependencyObject component)
		{
			// The generic type argument decides which attached slot is read, so it must match the
			// one used by SetMetadata.
			return AttachedExtensions.GetValue<IRibbonBarMetadata>(component);
		}

		/// <summary>
		/// Sets the value of <see cref="RibbonBars"/> attached property.
		/// </summary>
		/// <param name="component">Component to set ribbon bar metadata to.</param>
		/// <param name="metadata">Ribbon bar metadata.</param>
		public static void SetMetadata(DependencyObject component, IRibbonBarMetadata metadata)
		{
			AttachedExtensions.SetValue<IRibbonBarMetadata>(component, metadata);
		}
	}
}
