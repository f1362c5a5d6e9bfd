/*
 * Handles rule statements for the islands of a distributed area. Create Island N builds no island:
 * it runs nested statements on the island at DEFAULT_ISLAND_INDEX and then caches the module pool
 * list from the context. Using Island N selects the island at position N, stores it as the
 * context's current island and passes it to nested statements.
 */
using System;
using Ancestry.Daisy.Statements;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    public class DistributedAreaController : GenerationControllerBase<IDistributedArea>
    {
        /// <summary>
        /// Set by CreateIsland only after its nested statements ran; null before that, or when the
        /// context value is not this dictionary type, since the cast uses as.
        /// </summary>
        private Dictionary<string, IModulePool> ModulePoolList;
        public const string RULE_CREATE_ISLAND_X = "Create Island (\\d+)";
        public const string RULE_USING_ISLAND_X = "Using Island (\\d+)";

        [MatchesAttribute(RULE_CREATE_ISLAND_X)]
        public bool CreateIsland(int id, Func<IIsland, bool> proceed)
        {
            try
            {
                // The captured id is not used here.
                proceed(Scope.IslandList[DistributedAreaConfigurationController.DEFAULT_ISLAND_INDEX]);
                ModulePoolList = Context[CONTEXT_MODULE_POOL_LIST] as Dictionary<string, IModulePool>;
                return true;
            }
            catch { return true; }
        }

        [MatchesAttribute(RULE_USING_ISLAND_X)]
        public bool Using(int Id, Func<IIsland, bool> proceed)
        {
            try
            {
                // Id is a zero-based position; ElementAt throws when it is out of range, and the
                // catch then returns true without setting the current island.
                IIsland island = Scope.IslandList.ElementAt(Id);
                Context[CONTEXT_CURRENT_ISLAND] = island;
                // Unlike CreateIsland, this passes on proceed's own result.
                return proceed(island);
            }
            catch { };
            return true;
        }

    }

}
