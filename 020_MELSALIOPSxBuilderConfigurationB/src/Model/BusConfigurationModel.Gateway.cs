using System.Collections.Generic;
using System.Linq;

using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    /// <summary>
    /// The gateway bus masters a gateway network can take (ModulesGatewayList).
    /// </summary>
    public partial class BusConfigurationModel
    {
        private const string GATEWAY_AREA_NAME = "Gateway";

        /// <summary>
        /// Module types of the catalog's gateway communication modules (those the generation script asks for as
        /// gateways).
        /// </summary>
        private static readonly string[] GATEWAY_MODULE_TYPES =
        {
            "MODBUS_GATEWAY_COMMUNICATION_MODULE",
            "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE"
        };

        /// <summary>
        /// One gateway bus master per gateway communication module of the PAC catalog, in catalog order.
        /// </summary>
        private static void createModulesGatewayList()
        {
            _modulesGatewayList = new List<IConfNetworkBusMaster>();

            var pacCatalog = CatalogManager.Instance.GetCatalog("PACCatalog") as PACCatalog;
            if (pacCatalog == null)
            {
                return;
            }

            foreach (IMXXModule module in pacCatalog.ObjectList.OfType<IMXXModule>().Where(mod => GATEWAY_MODULE_TYPES.Contains(mod.Type)))
            {
                _modulesGatewayList.Add(new Conf_NetworkGatewayBusMaster(false)
                {
                    AreaName = GATEWAY_AREA_NAME,
                    ModuleReference = module.Reference
                });
            }
        }
    }
}
