using System;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Module
{
    /// <summary>
    /// Voltage test the power-supply choice of the generation (ControlUnitController) makes on catalog modules.
    /// </summary>
    public static class MXXModuleExtensions
    {
        /// <summary>
        /// True when one of the module's supported voltages (its ';'-separated "SupportedVoltages" property) is among
        /// the given ones.
        /// </summary>
        public static bool ContainsAnyOfTheseVoltageTypes(this IMXXModule module, string[] voltages)
        {
            string supported = module.GetPropertyValue(MXXModule.SUPPORTED_VOLTAGES);
            if (string.IsNullOrEmpty(supported) || voltages == null)
            {
                return false;
            }

            return supported.Split(';').Select(voltage => voltage.Trim()).Intersect(voltages.Select(voltage => voltage.Trim()), StringComparer.OrdinalIgnoreCase).Any();
        }
    }
}
