/*
 * Declares the report tool's module, which adds no behaviour of its own to the base Module class.
 */
using ALVATRO.ToolPattern;
using Microsoft.Practices.Unity;
using MELSALIO.PSxBuilder.Report.Core.WorkItems.Root.Controllers;
using Prism.Regions;
using MELSALIO.PSxBuilder.Report.Core.WorkItems.Root.Screens;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Report.Core
{
    public class ReportModule : Module
    {
        /// <summary>
        /// The module context passes straight to the base constructor, and no other setup runs
        /// here.
        /// </summary>
        public ReportModule(ModuleContext context)
            : base(context)
        {
        }
    }
}
