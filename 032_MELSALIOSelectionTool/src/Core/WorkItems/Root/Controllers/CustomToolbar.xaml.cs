using System.Windows;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// Interaction logic for CustomResources.xaml
    /// </summary>
    public partial class CustomToolbar : ResourceDictionary
    {
    }
}
