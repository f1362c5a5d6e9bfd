/*
 * Creates and selects drops in a remote area scope for nested statement blocks, finding each drop
 * by its position in the scope's DropList. Creating appends a new drop, except for id 0, which
 * reuses the first existing drop. Using stores the chosen drop in the context before running the
 * block. Both methods log failures; the result they return depends on the case.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ancestry.Daisy.Statements;

    using MELSALIO.Common.Interface.Application;
    using MELSALIO.Common.Utilities;
    using MELSALIO.PSxBuilder.Interface.Plant;
    using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
    using MELSALIO.PSxBuilder.ProductCatalog.Plant;

    /// <summary>
    /// The remote area controller.
    /// </summary>
    public class RemoteAreaController : GenerationControllerBase<IRemoteArea>
    {
        public const string RULE_CREATE_DROP_X = "Create Drop (\\d+)";

        public const string RULE_USING_DROP_X = "Using Drop (\\d+)";

        private readonly ILogger _log = ApplicationContext.Logger;

        /// <summary>
        /// The module pool list.
        /// </summary>
        private Dictionary<string, IModulePool> ModulePoolList;

        [Matches(RULE_CREATE_DROP_X)]
        public bool CreateDrop(int id, Func<IDrop, bool> proceed)
        {
            try
            {
                // Id 0 adds nothing and refers to the drop already at index 0.
                if (id != 0)
                {
                    Drop drop = new Drop { Id = id };
                    this.Scope.DropList.Add(drop);
                }

                // The drop is looked up by index, so ids must follow list positions: with one drop
                // present, "Create Drop 1" appends at index 1 and finds it, while "Create Drop 3"
                // appends at index 1, then fails on index 3, logs, and returns false with the drop
                // left in the list.
                proceed(this.Scope.DropList[id]);
                // The as cast leaves the field null when the context slot holds another type or
                // nothing.
                this.ModulePoolList = this.Context[CONTEXT_MODULE_POOL_LIST] as Dictionary<string, IModulePool>;

                return true;
            }
            catch (Exception ex)
            {
                this._log.Error("Create drop " + id + " failed: " + ex.Message);
                return false;
            }
        }

        [Matches(RULE_USING_DROP_X)]
        public bool Using(int id, Func<IDrop, bool> proceed)
        {
            try
            {
                IDrop drop = this.Scope.DropList.ElementAt<IDrop>(id);
                // Set before the delegate runs so nested statements can read the current drop.
                this.Context[CONTEXT_CURRENT_DROP] = drop;
                return proceed(drop);
            }
            catch (Exception ex)
            {
                // An id past the end logs and ends up returning true without the block having run;
                // a failure with a smaller id, including a negative id or an exception thrown by
                // the block, returns false.
                if (id >= this.Scope.DropList.Count)
                {
                    this._log.Error("Drop id too big. Fallback to last drop");
                }
                else
                {
                    this._log.Error("Using drop " + id + " failed: " + ex.Message);
                    return false;
                }
            }

            return true;
        }
    }
}
