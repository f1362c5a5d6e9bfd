/*
 * Declares the module class that the tool framework loads for project information; its constructor
 * only passes the module context to the base Module class.
 */
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using Microsoft.Practices.Unity;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core
{
    public class ProjectInformationModule : Module
    {
        #region Construction
        public ProjectInformationModule(ModuleContext context) :
            base(context)
        {
        }
        #endregion

    }
}
