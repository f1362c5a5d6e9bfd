using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;

namespace ALVATRO.ToolPattern.Clipboard
{
    // Defines a policy for clipboard registration operations.
    public interface IClipboardPublishingPolicy : IContainerPolicy
    {
        // Publishes the data item to the clipboard under the specified key.
        void Publish(IClipboardRepository clipboard, string key, DataItem dataItem);
    }
}
