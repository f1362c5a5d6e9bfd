/*
 * Declares a duplex WCF service with a one-way subscribe operation and IEventCallback as its
 * callback contract.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ALVATRO.ToolPattern.ServiceModel.Events
{
    [ServiceContract(CallbackContract = typeof(IEventCallback))]
    public interface IEventService
    {
        [OperationContract(IsOneWay = true)]
        void SubscribeEvents();
    }
}
