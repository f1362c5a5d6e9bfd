/*
 * Turns clipboard entries into a publish channel between components. Publish wraps a payload with
 * its source id and stores it in the repository under the given name. The repository's change
 * notification is then turned back into a Published event that carries the source id, the name and
 * the payload. The constructor subscribes to the repository and nothing here unsubscribes, so the
 * repository keeps a reference to this publisher.
 */
using System;
using ALVATRO.ToolPattern.Clipboard;
using ALVATRO.ToolPattern.DataExchange;

namespace ALVATRO.Framework.Clipboard
{
    public class ClipboardDataPublisher : IExternalDataPublisher
    {
        private IClipboardRepository clipboard;

        public event EventHandler<ExternalDataPublishedEventArgs> Published;

        public ClipboardDataPublisher(IClipboardRepository clipboard)
        {
            this.clipboard = clipboard;
            clipboard.DataChanged += OnClipboardDataChanged;
        }

        public void Publish(string sourceId, string name, object data)
        {
            PublishedData publishedData = new PublishedData { SourceId = sourceId, Data = data };
            clipboard.Insert(name, publishedData);
        }

        private void OnClipboardDataChanged(object sender, ClipboardDataChangedEventArgs e)
        {
            // An empty key means the changed bag could not be read or nothing has been written
            // yet, so there is nothing to report.
            if (!string.IsNullOrEmpty(e.Key))
            {
                // Entries that were not written through Publish fail this cast and raise nothing.
                PublishedData publishedData = clipboard.Get(e.Key) as PublishedData;
                if (publishedData != null && Published != null)
                {
                    Published(this, new ExternalDataPublishedEventArgs(publishedData.SourceId, e.Key, publishedData.Data));
                }
            }
        }

        [Serializable]
        public class PublishedData
        {
            public string SourceId { get; set; }
            public object Data { get; set; }
        }
    }
}
