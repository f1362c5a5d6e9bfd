/*
 * Code-behind for the viewport metadata that the root work item controller resolves and passes to
 * OpenViewPort; its content comes from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Commands;
using MELSALIO.Common.Interface;

namespace MELSALIO.Common.BillOfMaterial.Core
{
    /// <summary>
    /// Interaction logic for ToolMetadata.xaml
    /// </summary>
    public partial class ToolMetadata : ALVATRO.ToolPattern.Presentation.Shell.ViewPortMetadata
    {
        public ToolMetadata()
        {
            // Loads the markup-defined content of this metadata object.
            InitializeComponent();
        }
    }
}
