using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    /// <summary>
    /// Helper class which calculate statistics from a given area
    /// </summary>
    public class AreaStatistics : IAreaStatistics
    {
        /// <summary>
        /// Number of modules configured in the area; it is set from outside and not computed here.
        /// </summary>
        public int NbModulesConfigured {get; set; }
    }

}
