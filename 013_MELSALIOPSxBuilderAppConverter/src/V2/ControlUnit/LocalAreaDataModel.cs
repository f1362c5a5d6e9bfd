/*
 * Models a local area as a CPU module and a list of drops.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class LocalAreaDataModel : AreaDataModelBase, ILocalArea
    {
        private IMXXModule _cpu;
        private List<IDrop> _dropList;

        public LocalAreaDataModel()
        {
            // A new area starts with one default drop, which itself carries a module pool and one
            // rack.
            DropList = new List<IDrop> { new Drop() };
        }
        #region Getters / Setters
        /// <summary>
        /// An IMXXModule.
        /// </summary>
        public IMXXModule Cpu { get => _cpu; set => _cpu = value; }

        /// <summary>
        /// A list of Drop.
        /// </summary>
        public List<IDrop> DropList { get => _dropList; set => _dropList = value; }
	    #endregion
    }
}
