using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Area
{
    /// <summary>
    /// The configuration data model for a distributed area.
    /// </summary>
    [Serializable]
    public class DistributedAreaConfigurationDataModel : AreaDataModelBase, IDistributedAreaConfiguration
    {
        /// <summary>
        /// The type name of this area configuration.
        /// </summary>
        public const string TYPE_NAME = "Distributed";

        /// <summary>
        /// Constructor needed for serialization.
        /// </summary>
        public DistributedAreaConfigurationDataModel()
		{
		}
	}
}
