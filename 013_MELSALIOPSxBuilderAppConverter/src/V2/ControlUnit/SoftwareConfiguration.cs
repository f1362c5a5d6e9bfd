/*
 * Declares no members of its own; everything it offers as an ISoftwareConfiguration comes from
 * PlantProfileBase.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class SoftwareConfiguration : PlantProfileBase, ISoftwareConfiguration
    {
    	#region Constructor
        public SoftwareConfiguration()
        {
        }
        #endregion Constructor
    }
}
