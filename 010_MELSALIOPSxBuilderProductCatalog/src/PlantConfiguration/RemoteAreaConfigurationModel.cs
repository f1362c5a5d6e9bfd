/*
 * Configures a remote area, adding only constructors and a Duplicate that copies this model onto a
 * new one with the same definition.
 */
using System.Xml.Serialization;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    /// <summary>
    /// Data model class for FIPIO area definition
    /// </summary>
    [XmlType("Remote")]
    public class RemoteAreaConfigurationModel : AreaModelBase, IRemoteAreaConfiguration
    {
        #region Constructors

        public RemoteAreaConfigurationModel(IAreaDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        /// The parameterless constructor takes the Remote area definition from the PAC catalog.
        /// </summary>
        public RemoteAreaConfigurationModel()
            : base(CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom("Remote"))
        {
        }

        #endregion
        public override IAreaConfiguration Duplicate()
        {
            var areaModelBase = (new RemoteAreaConfigurationModel(AreaDefinition));
            // CopyTo needs an AreaModelBase variable by ref, hence the extra local.
            AreaModelBase newModel = areaModelBase;
            CopyTo(ref newModel);
            return areaModelBase;
        }
    }
}
