/*
 * Code-behind for a WPF resource dictionary of shapes; its constructor loads the XAML markup.
 */
using System.Windows;
using System.Windows.Shapes;
using Path = System.IO.Path;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens
{
   public partial class Shapes : ResourceDictionary
    {
       public Shapes()
       {
           InitializeComponent();    
       }
      
    }
}
