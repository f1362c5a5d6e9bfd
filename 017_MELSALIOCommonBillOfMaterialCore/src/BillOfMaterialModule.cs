/*
 * Declares a module type for the ALVATRO tool-pattern modularity framework that adds no behavior
 * beyond the base Module.
 */
using System.ComponentModel.Composition;
using System.Reflection;

using Prism.Regions;

using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.Common.BillOfMaterial.Core
{
    public class BillOfMaterialModule : ALVATRO.ToolPattern.Modularity.Module
    {
        /// <summary>
        /// Hands the context unchanged to the base constructor.
        /// </summary>
        public BillOfMaterialModule(ModuleContext context)
            : base(context)
        {
        }
    }
}
