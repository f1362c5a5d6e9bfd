using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Model of the topology of an XAF file (office file)
    /// </summary>
    public interface IControlUnitTopology : IDataModel
    {
        /// <summary>
        /// The comment of the topology.
        /// </summary>
        string Comment
        {
            // Shared topology model. IControlUnit inherits it and keeps the last generated one in
            // LastGeneratedTopology.
            get; set;
        }

        /// <summary>
        /// Represent the topology of a control unit for the legacy UI.
        /// </summary>
        ILegacyConfiguration OldConfiguration
        {
            get; set;
        }

        /// <summary>
        /// The list of partial analyser in the topology
        /// </summary>
        List<IArea> PartialAreaListDataModel
        {
            get; set;
        }

        /// <summary>
        /// Network list
        /// </summary>
        List<IBus> BusListDataModel
        {
            get; set;
        }
    }
}
