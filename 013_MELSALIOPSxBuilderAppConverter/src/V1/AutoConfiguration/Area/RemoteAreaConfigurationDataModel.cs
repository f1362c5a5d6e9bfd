using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Area
{
	/// <summary>
	/// The configuration data model for a remote area.
	/// </summary>
	[Serializable]
	public class RemoteAreaConfigurationDataModel : AreaDataModelBase, IRemoteAreaConfiguration
    {
        /// <summary>
        /// The type name of this area configuration.
        /// </summary>
        public const string TYPE_NAME = "Remote";

        /// <summary>
        /// Class constructor
        /// </summary>
        public RemoteAreaConfigurationDataModel()
		{
		}

		/// <summary>
		/// Gets and sets the count of infinite empty slots of the first rack of all the four racks
		/// of this area.
		/// </summary>
		[XmlIgnore]
		public int GlobalEmptySlotCount { get; set; }

		/// <summary>
		/// Gets and sets whether there is extended rack of this area.
		/// </summary>
		[XmlIgnore]
		public bool NoExtendedRack { get; set; }

		/// <summary>
		/// Gets and sets whether the minimum drop numbers have been calculated before.
		/// </summary>
		[XmlIgnore]
		public bool MinimumDropNumber { get; set; }

		/// <summary>
		/// Gets and sets the name of the first rack of this area.
		/// </summary>
		[XmlIgnore]
		public String SelectedFirstRack { get; set; }

		/// <summary>
		/// Gets and sets the name of the extended rack of this area.
		/// </summary>
		[XmlIgnore]
		public String SelectedExtendedRack { get; set; }

    }
}
