/*
 * Marks a plant profile as a software configuration without adding members to PlantProfileBase.
 */
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class SoftwareConfiguration: PlantProfileBase, ISoftwareConfiguration
    {
    }
}
