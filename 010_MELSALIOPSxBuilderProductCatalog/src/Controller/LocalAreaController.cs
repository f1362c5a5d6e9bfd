/*
 * Handles the drop statements of a local area, which works with a single drop: both Create and
 * Using act on the first entry of the drop list, whatever number the rule gives. Exceptions are
 * swallowed and true is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
	public class LocalAreaController: GenerationControllerBase<ILocalArea>
	{
		private readonly ILogger _log = ApplicationContext.Logger;

		#region RegExp : Use, Create and Generate
		public const string RULE_CREATE_DROP_X = "Create Drop (\\d+)";
		public const string RULE_USING_DROP_X = "Using Drop (\\d+)";
		#endregion

		/// <summary>
		/// We have to wait for the Drop controller to get the pool list ready.
		/// </summary>
		private Dictionary<string, IModulePool> ModulePoolList;

		[Matches(RULE_CREATE_DROP_X)]
		public bool CreateDrop(int id, Func<IDrop, bool> proceed)
		{
			try
			{
				Context[CONTEXT_CURRENT_DROP] = Scope.DropList[0];
				proceed(Scope.DropList[0]);
				// Read only after proceed, because the nested drop rules are what place the pool
				// list in the context. The as-cast leaves the field null if the entry holds
				// another type.
				ModulePoolList = Context[CONTEXT_MODULE_POOL_LIST] as Dictionary<string, IModulePool>;
				return true;
			}
			catch
			{
				return true;
			}
		}

		[Matches(RULE_USING_DROP_X)]
		public bool Using(int id, Func<IDrop, bool> proceed)
		{
		  try
		  {
		     if (id != 0)
		     {
		        // Only logged: execution still continues with drop 0 below.
		        _log.Error("Cannot access to another drop than id 0 in local area");
		     }

		     var drop = Scope.DropList.ElementAt(0);
		     Context[CONTEXT_CURRENT_DROP] = drop;
		     return proceed(drop);
		  }
		  catch
		  {
		    //Nothing to do
		  }

		  return true;
		}
	}
}
