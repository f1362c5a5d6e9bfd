/*
 * Models a drop: its id, area name, module pool and rack packages. A new drop starts with a new
 * ModulePoolDataModel and one rack package whose Id is 0, so RackList is not empty right after
 * construction.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	public class Drop: ScopedObjectBase, IDrop
	{
        #region Constructor
	    public Drop()
	    {
	        AssociatedModulePool = new ModulePoolDataModel();
            RackList = new List<IRackPackage> () { new RackPackage () { Id = 0 } };
	    }
        #endregion

        #region IDrop implementation
        public int Id { get; set; }
        public string AreaName { get; set; }

        public IModulePool AssociatedModulePool { get; set; }

        public List<IRackPackage> RackList { get; set; }

        #endregion
	}
}
