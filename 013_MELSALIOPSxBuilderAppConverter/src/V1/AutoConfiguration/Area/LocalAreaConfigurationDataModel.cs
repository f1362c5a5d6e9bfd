using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Area
{
	/// <summary>
	/// The configuration data model for a local area.
	/// </summary>
	[Serializable]
	public class LocalAreaConfigurationDataModel : AreaDataModelBase, ILocalAreaConfiguration
    {
        /// <summary>
        /// The type name of this area configuration.
        /// </summary>
        public const string TYPE_NAME = "Local";

        /// <summary>
        /// Class constructor
        /// </summary>
        public LocalAreaConfigurationDataModel()
		{
		}
	}
}
