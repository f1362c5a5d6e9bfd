/*
 * Holds one settable count, the number of configured modules, exposed through IAreaStatistics.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class AreaStatistics : IAreaStatistics
    {
        public int NbModulesConfigured { get; set; }
    }
}
