/*
 * Extends the selection tool services contract with the paths and default project name that the
 * business controller exposes. The help manual path is read-only.
 */
using MELSALIO.Common.Interface;
using MELSALIO.SelectionTool.Services.Interfaces;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Controllers
{
    public interface ISelectionToolBusinessController : MELSALIO.SelectionTool.Services.Interfaces.ISelectionToolServices
    {
        string DefaultSelectionToolDirectory { get; set; }
        string DefaultProjectName { get; set; }
        string InstallPath { get; set; }
        string HelpManualPath { get; }
    }
}
