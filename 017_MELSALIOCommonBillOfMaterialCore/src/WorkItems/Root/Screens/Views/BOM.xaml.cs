/*
 * Backs a WPF user control whose layout comes entirely from its XAML, since the constructor only
 * builds that markup.
 */
using Prism.Regions;
using Microsoft.Practices.Unity;


using System.Windows;
using System.Windows.Controls;

using CommonServiceLocator;

using MELSALIO.Common.CustomControls;

using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.ViewModels;
namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Views
{
    /// <summary>
    /// Interaction logic for BOM.xaml
    /// </summary>
    public partial class BOM : UserControl
    {        
        public BOM()
        {            
            // Loads the compiled XAML and creates its named elements, so any code using those
            // elements must run after this call.
            InitializeComponent();            
        }        
    }
}
