namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// Where the loading of a catalog stands, as the settings screen tests it.
    /// </summary>
    public enum CatalogLoadingState
    {
        Unknown,
        Done,
        Error
    }
}
