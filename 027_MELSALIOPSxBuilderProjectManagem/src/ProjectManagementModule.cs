/*
 * Declares the project management module as a Module subclass whose constructor only passes the
 * module context to its base.
 */
#region ALVATRO Namespace
using ALVATRO.Framework.Modularity;
using ALVATRO.ToolPattern.Modularity;
#endregion

namespace MELSALIO.PSxBuilder.ProjectManagement.Core
{  /// <summary>
   /// Project management module.
   /// </summary>
    public class ProjectManagementModule : Module
    {
        public ProjectManagementModule(ModuleContext context)
            : base(context)
        {
        }
    }
}
