/*
 * Code-behind for the tool's viewport metadata; the constructor only loads its XAML definition.
 */
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core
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
