/*
 * Viewport metadata for the quotation tool, loaded from its XAML by InitializeComponent.
 */
namespace MELSALIO.PSxBuilder.Quotation.Core
{
    using ALVATRO.ToolPattern.Presentation.Shell;

    public partial class ToolMetadata : ViewPortMetadata
    {
        public ToolMetadata()
        {
            InitializeComponent();
        }
    }
}
