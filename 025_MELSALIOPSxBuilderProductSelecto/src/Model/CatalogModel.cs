namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// A catalog offered for selection: its name and how its loading went.
    /// </summary>
    public class CatalogModel
    {
        public string Name { get; set; }

        public CatalogLoadingState State { get; set; }
    }
}
