using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;

namespace ALVATRO.ToolPattern.Clipboard
{
    // Provides a default implementation of the IClipBoardPublishingPolicy interface.
    public class ClipboardPublishingPolicy : IClipboardPublishingPolicy
    {
        // Pulishes the specified data item to the clipboard.
        public void Publish(IClipboardRepository clipboard, string key, DataItem dataItem)
        {
            // Only the workbench key stores the whole DataItem. Every other key publishes just its
            // Data to the public clipboard, using the key as the format.
            if (key == ClipboardNames.WorkbenchId)
            {
                clipboard.Insert(key, dataItem);
            }
            else
            {
                clipboard.InsertPublic(key, dataItem.Data);
            }
        }
    }
}
