/*
 * Describes one drop of a local area: an id, the area name, a module pool, its racks and a list of
 * other products, each a plain settable property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class Drop : DynamicPropertyList, IDrop
    {
        private int _id;
        private string _areaName;
        private IModulePool _associatedModulePool;
        private List<IRackPackage> _rackList;
        private List<IProductPackage> _miscProductList;

        /// <summary>
        /// After construction the drop has a fresh module pool, one rack package with Id 0 and an
        /// empty product list, so RackList[0] exists until the list is replaced.
        /// </summary>
        public Drop()
        {
            AssociatedModulePool = new ModulePoolDataModel();
            RackList = new List<IRackPackage> { new RackPackage() {Id = 0} };
            MiscProductList = new List<IProductPackage>();
        }

        #region Stored attributes - Getters/Setters
        public int Id { get => _id; set => _id = value; }

        public string AreaName { get => _areaName; set => _areaName = value; }

        public IModulePool AssociatedModulePool
        {
            get => _associatedModulePool;
            set => _associatedModulePool = value;
        }

        public List<IRackPackage> RackList
        {
            get => _rackList;
            set => _rackList = value;
        }

        public List<IProductPackage> MiscProductList
        {
            get => _miscProductList;
            set => _miscProductList = value;
        }
        #endregion
    }
}
