/*
 * Empty model for the project management screen; it adds nothing to ModelView beyond a
 * parameterless constructor.
 */
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// ProjectManagementModel
    /// </summary>
    public class ProjectManagementModel : ModelView
    {
        #region Constructor

        public ProjectManagementModel()
        {
        }

        #endregion
    }
}
