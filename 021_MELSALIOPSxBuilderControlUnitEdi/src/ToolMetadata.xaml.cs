/*
 * Code-behind for a ViewPortMetadata subclass that only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core
{
    /// <summary>
    /// Interaction logic for ToolMetadata.xaml
    /// </summary>
    public partial class ToolMetadata : ViewPortMetadata
    {
        public ToolMetadata()
        {
            // Builds the objects declared in the matching XAML; without this call that markup is
            // never applied.
            this.InitializeComponent();
        }
    }
}
