namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// Called with an item package selected or deleted.
    /// </summary>
    public delegate void ItemPackageDelegate(ItemPackageViewModel viewModel);

    /// <summary>
    /// Raised by an item or item list when its selection changes, with the selected model.
    /// </summary>
    public delegate void SelectionEventHandler(object sender, object model);
}
