using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    /// <summary>
    /// Contain a remote area : could contain remote drops.
    /// </summary>
    public class RemoteAreaDataModel : AreaDataModelBase, IRemoteArea
    {
        /// <summary>
        /// A new remote area always starts with one drop.
        /// </summary>
        public RemoteAreaDataModel()
        {
            DropList = new List<IDrop> { new Drop() };
        }

        private List<IDrop> _DropList;

        /// <summary>
        /// The list of remote drops
        /// </summary>
        public List<IDrop> DropList
        {
            get { return _DropList; }
            set { _DropList = value; }
        }
    }
}
