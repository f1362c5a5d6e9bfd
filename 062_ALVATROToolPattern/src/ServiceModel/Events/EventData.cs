/*
 * Abstract base for event payloads; KnownType lets CancelEventData travel where EventData is
 * declared.
 */
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.ServiceModel.Events
{
    [KnownType(typeof(CancelEventData))]
    [DataContract]
    public abstract class EventData
    {
        protected EventData() { }
    }
}
