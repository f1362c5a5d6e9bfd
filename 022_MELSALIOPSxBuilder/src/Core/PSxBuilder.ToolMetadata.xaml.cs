using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.Core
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
