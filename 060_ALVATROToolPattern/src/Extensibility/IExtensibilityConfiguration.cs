namespace ALVATRO.ToolPattern.Extensibility
{
    using System.ComponentModel.Composition.Primitives;

    /// <summary>
    /// Defines functionality for extensibility configuration providing composition catalogs.
    /// </summary>
    public interface IExtensibilityConfiguration
    {
        /// <summary>
        /// Creates the composable part catalog.
        /// </summary>
        /// <returns>A <see cref="ComposablePartCatalog"/>.</returns>
        ComposablePartCatalog CreateCatalog();
    }
}
