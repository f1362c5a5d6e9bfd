/*
 * Configuration model for a local area. It builds on AreaModelBase and takes its area definition
 * either from the caller or from the PAC catalog's "Local" metamodel. It exposes one flag, read
 * from a field in the "CpuSelection" category. XmlType sets "Local" as the type name used when
 * instances are serialized.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Area
{
	[XmlType("Local")]
	public class LocalAreaConfigurationModel : AreaModelBase, ILocalAreaConfiguration
	{
		public LocalAreaConfigurationModel(IAreaDefinition definition) : base(definition)
		{
		}

		/// <summary>
		/// Parameterless constructor, as XmlSerializer requires; it takes the "Local" area
		/// metamodel from the PAC catalog.
		/// </summary>
		public LocalAreaConfigurationModel() : base(CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom("Local"))
		{
		}

		#region Fields

		private IFieldConfigurationModel _canCreateRemoteAreaField;
		/// <summary>
		/// Resolved on first access and then kept in the field above.
		/// </summary>
		private IFieldConfigurationModel CanCreateRemoteAreaField => _canCreateRemoteAreaField ?? (_canCreateRemoteAreaField = (GetCategory("CpuSelection").GetField("CanCreateRemoteArea")));

		#endregion Fields

		#region Properties

		/// <summary>
		/// Comes from the field's visibility, not from a stored value.
		/// </summary>
		public bool CanCreateRemoteArea => CanCreateRemoteAreaField.IsVisible;

		#endregion Properties

		#region Methods

		public override IAreaConfiguration Duplicate()
		{
			var localAreaConfigurationModel = new LocalAreaConfigurationModel(AreaDefinition);
			// CopyTo takes an AreaModelBase by ref, so the new object is passed through a local of
			// that base type.
			AreaModelBase baseArea = localAreaConfigurationModel;
			CopyTo(ref baseArea);
			return localAreaConfigurationModel;
		}

		#endregion Methods
	}
}
