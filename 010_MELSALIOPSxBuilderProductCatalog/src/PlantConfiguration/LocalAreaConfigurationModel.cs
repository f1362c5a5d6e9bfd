/*
 * Configures the local CPU area and reports whether a remote area may be created. That answer
 * comes from the visibility of a field in its CpuSelection category. Duplicate copies the model
 * onto a new one with the same area definition.
 */
using System.Xml.Serialization;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration
{
    /// <summary>
    /// Data model class for CPU IO module definition
    /// </summary>
    [XmlType("Local")]
    public class LocalAreaConfigurationModel : AreaModelBase, ILocalAreaConfiguration
    {
        #region Constructors

        public LocalAreaConfigurationModel(IAreaDefinition definition) : base(definition)
        {
        }

        /// <summary>
        /// The parameterless constructor takes the Local area definition from the PAC catalog.
        /// </summary>
        public LocalAreaConfigurationModel()
            : base(CatalogManager.Instance.GetCatalog<PACCatalog>().GetAreaMetaModelFrom("Local"))
        {
        }
        #endregion

        #region ILocalAreaConfiguration Members

        private IFieldConfigurationModel _canCreateRemoteAreaField;

        private IFieldConfigurationModel CanCreateRemoteAreaField
        {
            get
            {
                if (_canCreateRemoteAreaField == null)
                {
                    // The field is looked up on first access and cached, so later reads reuse the
                    // same field object.
                    _canCreateRemoteAreaField = GetCategory("CpuSelection").GetField("CanCreateRemoteArea");
                }
                return _canCreateRemoteAreaField;
            }
        }

        /// <summary>
        /// The field's visibility decides the answer, not any value it holds.
        /// </summary>
        public bool CanCreateRemoteArea => CanCreateRemoteAreaField.IsVisible;

        public override IAreaConfiguration Duplicate()
        {
            var areaModelBase = (new LocalAreaConfigurationModel(AreaDefinition));
            AreaModelBase newModel = areaModelBase;
            CopyTo(ref newModel);
            return areaModelBase;
        }
        #endregion
    }
}
