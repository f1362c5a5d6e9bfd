using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using System.Windows;
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Model;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// The screen model for project information
    /// </summary>
    public class ProjectInformationModel : ModelView
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public ProjectInformationModel()
        {}
 

    }
}
