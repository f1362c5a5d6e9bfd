/*
 * Declares the WCF event callback. The two overloads need distinct operation names, and the
 * name-only overload is one-way, so it returns no reply.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ALVATRO.ToolPattern.ServiceModel.Events
{
    public interface IEventCallback
    {
        [OperationContract(Name = "PublishEvent1", IsOneWay = true)]
        void PublishEvent(string eventName);

        [OperationContract(Name = "PublishEvent2")]
        EventData PublishEvent(string eventName, EventData eventData);
    }
}
