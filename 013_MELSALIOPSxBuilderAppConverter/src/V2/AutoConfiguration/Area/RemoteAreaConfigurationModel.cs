/*
 * Configuration model for a remote area, with no fields of its own. The definition comes from the
 * caller or, in the parameterless constructor that XmlSerializer needs, from the PAC catalog's
 * "Remote" metamodel.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Area
{
	[XmlType("Remote")]
	public class RemoteAreaConfigurationModel : AreaModelBase, IRemoteAreaConfiguration
	{
		public RemoteAreaConfigurationModel(IAreaDefinition definition) : base(definition)
		{
		}

		public RemoteAreaConfigurationModel() : base(CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom("Remote"))
		{
		}

		#region Methods

		public override IAreaConfiguration Duplicate()
		{
			var remoteAreaConfigurationModel = new RemoteAreaConfigurationModel(AreaDefinition);
			// A fresh model on the same definition is filled by CopyTo; the ref argument needs a
			// variable typed as AreaModelBase.
			AreaModelBase baseArea = remoteAreaConfigurationModel;
			CopyTo(ref baseArea);
			return remoteAreaConfigurationModel;
		}

		#endregion Methods
	}
}
