namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// The data model of the profile selection screen, whose list the view model reads from the profile manager.
    /// </summary>
    public class ProfileListModel
    {
    }
}
