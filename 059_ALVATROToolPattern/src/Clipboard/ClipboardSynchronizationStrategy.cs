/*
 * Moves data between data-exchange item contexts and an IClipboardRepository. Item names are
 * mapped to clipboard keys by removing the clipboard URI prefix. The workbench key uses the
 * repository's keyed store and every other key uses its public, format-based store. Register hands
 * publishing to the context's clipboard policies, Request fills a missing item from the clipboard,
 * and Remove deletes the matching entry.
 */
using System.Linq;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;
using ALVATRO.ToolPattern.DataExchange.Strategies;

namespace ALVATRO.ToolPattern.Clipboard
{
    // Provides a default implementation of the IClipboardSynchronizationStrategy interface.
    public class ClipboardSynchronizationStrategy : IContainerStrategy
    {
        private IDataContainer container;
        private IClipboardRepository clipboard;

        public ClipboardSynchronizationStrategy(IClipboardRepository clipboard)
        {
            this.clipboard = clipboard;
        }

        // Initializes the strategy with the specified container.
        public void Initialize(IDataContainer container)
        {
            this.container = container;
        }

        // Handler for the registration event.
        public void Register(ItemContext context)
        {
            // Each IClipboardPublishingPolicy attached to the context publishes in turn, so with
            // no such policy nothing reaches the clipboard.
            foreach (IClipboardPublishingPolicy policy in context.Policies.OfType<IClipboardPublishingPolicy>())
            {
                policy.Publish(clipboard, ExtractKey(context.Name), context.DataItem);
            }
        }

        // Handler for the request event.
        public void Request(ItemContext context)
        {
            var key = ExtractKey(context.Name);
            // The clipboard is read only when the context has no item yet and the name carries the
            // clipboard prefix with some key after it.
            if (context.DataItem == null && !string.IsNullOrEmpty(key))
            {
                object data;
                // The split matches ClipboardPublishingPolicy: the workbench key goes to the keyed
                // store and any other key is treated as a public format.
                if (key == ClipboardNames.WorkbenchId)
                {
                    data = clipboard.Get(key);
                }
                else
                {
                    data = clipboard.GetPublic(key);
                }
                // A stored DataItem is handed back as it is. Any other value, null included, is
                // wrapped in a new DataItem.
                context.DataItem = data as DataItem ?? new DataItem(data);
            }
        }

        // Handler for the remove event.
        public void Remove(ItemContext context)
        {
            var key = ExtractKey(context.Name);
            if (!string.IsNullOrEmpty(key))
            {
                if (key == ClipboardNames.WorkbenchId)
                {
                    clipboard.Remove(key);
                }
                else
                {
                    clipboard.RemovePublic(key);
                }
            }
        }

        /// <summary>
        /// For example, ClipboardId followed by "workbench" yields "workbench". A foreign name, or
        /// the bare prefix, yields an empty string, and a null name throws.
        /// </summary>
        private string ExtractKey(string name)
        {
            if (name.StartsWith(ClipboardNames.ClipboardId))
            {
                return name.Substring(ClipboardNames.ClipboardId.Length);
            }
            return string.Empty;
        }
    }
}
