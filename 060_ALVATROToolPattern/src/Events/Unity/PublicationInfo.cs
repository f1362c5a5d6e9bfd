namespace ALVATRO.ToolPattern.Events.Unity
{
    /// <summary>An event of a registered type that is published under a topic.</summary>
    public class PublicationInfo
    {
        public PublicationInfo(string topic, string eventName)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            Requires.NotNullOrEmpty(eventName, "eventName");
            this.Topic = topic;
            this.EventName = eventName;
        }

        public string Topic { get; private set; }

        public string EventName { get; private set; }
    }
}
