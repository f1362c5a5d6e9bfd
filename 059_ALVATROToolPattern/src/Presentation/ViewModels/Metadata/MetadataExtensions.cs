namespace ALVATRO.ToolPattern.Presentation.ViewModels.Metadata
{
    /// <summary>
    /// Provides a set of extensions to use metadata extension.
    /// </summary>
    public static class MetadataExtensions
    {
        /// <summary>
        /// Gets the value of the metadata assigned to this view model.
        /// </summary>
        /// <typeparam name="TMetadata">The metadata type.</typeparam>
        /// <param name="owner">The owner.</param>
        /// <returns>Metadata assigned to this view model.</returns>
        public static TMetadata GetMetadata<TMetadata>(this IExtensionAware<IMetadataExtension> owner)
        {
            // Requires an attached IMetadataExtension; the owner must also be a ViewModel for the
            // cast to succeed.
            return owner.Extensions.Find<IMetadataExtension>().GetMetadata<TMetadata>((ViewModel)owner);
        }
    }
}
