/*
 * Code-behind for the ToolMetadata XAML element, a ViewPortMetadata whose content comes entirely
 * from its markup.
 */
using System.Windows;
using System.Windows.Controls;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.Report.Core
{
    /// <summary>
    /// Interaction logic for ToolMetadata.xaml
    /// </summary>
    public partial class ToolMetadata : ViewPortMetadata
    {
        public ToolMetadata()
        {
            InitializeComponent();
        }
    }
}
