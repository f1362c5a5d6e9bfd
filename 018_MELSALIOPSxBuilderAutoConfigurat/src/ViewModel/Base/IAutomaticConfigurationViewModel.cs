namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base
{
    /// <summary>
    /// The view model of the automatic configuration grid (areas as columns, category groups and categories as rows).
    /// </summary>
    public interface IAutomaticConfigurationViewModel
    {
    }
}
