/*
 * Metadata for a viewport whose values are defined in markup; the constructor only loads that
 * markup by calling InitializeComponent.
 */
using System.Windows;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.SelectionTool.Core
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
