/*
 * Code-behind class for a WPF resource dictionary; its constructor does no work.
 */
using System.Windows;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{
    public partial class CustomToolbar : ResourceDictionary
    {
        public CustomToolbar()
        {
        }
    }
}
