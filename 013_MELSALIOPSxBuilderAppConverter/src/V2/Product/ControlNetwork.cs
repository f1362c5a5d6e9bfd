/*
 * A control network item that adds no members of its own; it takes the Profile property and its
 * update notification from PlantProfileBase and implements IControlNetwork.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class ControlNetwork : PlantProfileBase, IControlNetwork
    {
        #region CTOR
        public ControlNetwork()
            : base()
        {
            // Empty
        }
        #endregion
    }
}
