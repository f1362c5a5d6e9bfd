/*
 * Module data used by segment entries: length, kind, input and output consumption, supported
 * supply voltages and isolation.
 */
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product.Module
{
    public interface ISTBModule : IModule
    {
        /// <summary>
        /// Length is a float like the segment and island lengths, but it is get-only here.
        /// </summary>
        float Length { get; }
        string Kind { get; }
        int ConsumptionInput { get; set; }
        int ConsumptionOutput { get; set; }
        bool IsSupporting24VDC { get;
        }

        bool IsSupporting115VAC { get;
            }

        bool IsSupporting220VAC { get;
                }

        bool IsIsolated { get; }
    }
}
