/*
 * Describes one drop of a local area: an id, an area name, a module pool, its rack packages and
 * miscellaneous products. A new drop starts with an empty pool, one rack package and an empty
 * product list.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class Drop : DynamicPropertyList, IDrop
    {
        public Drop()
        {
            AssociatedModulePool = new ModulePoolDataModel();
            // The starting rack package has Id 0 and no reference, so its Rack is null and its
            // Size is 0 until a reference is set.
            RackList = new List<IRackPackage>{new RackPackage{Id = 0} };
            MiscProductList = new List<IProductPackage>();
        }
        #region Properties

        public int Id { get; set; }

        public string AreaName { get; set; }

        public IModulePool AssociatedModulePool { get; set; }

        public List<IRackPackage> RackList { get; set; }

        public List<IProductPackage> MiscProductList { get; set; }
        #endregion


    }
}
