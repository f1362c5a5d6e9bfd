/*
 * Code-behind for the viewport metadata that the root controller passes to the shell when it opens
 * this tool's viewport.
 */
using System.Windows;
using MELSALIO.PSxBuilder.Resources;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Configuration.Core
{
    public partial class ToolMetadata : ViewPortMetadata
    {
        public ToolMetadata()
        {
            InitializeComponent();
        }
    }
}
