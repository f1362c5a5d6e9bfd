/*
 * Code-behind for view port metadata whose content is defined in XAML and loaded by
 * InitializeComponent.
 */
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core
{
    public partial class ToolMetadata : ViewPortMetadata
    {
        public ToolMetadata()
        {
            InitializeComponent();
        }
    }
}
