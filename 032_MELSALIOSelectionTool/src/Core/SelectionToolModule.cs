/*
 * A module that adds no behavior of its own; its constructor only passes the ModuleContext to
 * Module.
 */
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Modularity;

namespace MELSALIO.SelectionTool.Core
{
    public class SelectionToolModule : Module
    {
        #region Constructor

        public SelectionToolModule(ModuleContext context)
            : base(context)
        {
        }

        #endregion Constructor
    }
}
