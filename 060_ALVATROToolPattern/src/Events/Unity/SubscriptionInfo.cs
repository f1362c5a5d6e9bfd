namespace ALVATRO.ToolPattern.Events.Unity
{
    /// <summary>A method of a registered type that receives the events of a topic.</summary>
    public class SubscriptionInfo
    {
        public SubscriptionInfo(string topic, string methodName)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            Requires.NotNullOrEmpty(methodName, "methodName");
            this.Topic = topic;
            this.MethodName = methodName;
        }

        public string Topic { get; private set; }

        public string MethodName { get; private set; }
    }
}
