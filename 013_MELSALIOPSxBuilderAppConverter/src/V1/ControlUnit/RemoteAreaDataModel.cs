using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    /// <summary>
    /// Data Model class for RemoteArea.
    /// </summary>
    public class RemoteAreaDataModel : AreaDataModelBase, IRemoteArea
    {
        private List<IDrop> _DropList;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteAreaDataModel()
        {
            // A new remote area always starts with exactly one drop.
            this.DropList = new List<IDrop>();
            this.DropList.Add(new Drop());
        }

        /// <summary>
        /// Gets or sets the drop list.
        /// </summary>
        /// <value>
        /// The drop list.
        /// </value>
        public List<IDrop> DropList
        {
            get { return _DropList; }
            set { _DropList = value; }
        }

    }
}
