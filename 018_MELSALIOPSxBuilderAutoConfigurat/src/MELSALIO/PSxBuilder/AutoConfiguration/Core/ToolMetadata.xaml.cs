/*
 * View-port metadata for the tool, defined in XAML and loaded by InitializeComponent in the
 * constructor.
 */
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core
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
