/*
 * Wire form of a cancelable event's Cancel flag sent to and returned from clients.
 */
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.ServiceModel.Events
{
    [DataContract]
    public class CancelEventData : EventData
    {
        [DataMember]
        public bool Cancel { get; set; }
    }
}
