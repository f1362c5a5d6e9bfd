/*
 * A serializable key-to-object bag that is stored on the system clipboard as one custom format.
 * Each write through the indexer records its key, so a reader can tell which entry was written
 * last. Reading a missing key returns null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using ALVATRO.ToolPattern.Clipboard;

namespace ALVATRO.Framework.Clipboard
{
    [Serializable]
    public class ClipboardData
    {
        private IDictionary<string, object> items = new Dictionary<string, object>();
        /// <summary>
        /// Stays empty until the first indexer write, and Remove leaves it as it was.
        /// </summary>
        private string changedKey = string.Empty;

        public object this[string key]
        {
            get
            {
                object value;
                if (items.TryGetValue(key, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                items[key] = value;
                changedKey = key;
            }
        }

        public string ChangedKey
        {
            get { return changedKey; }
        }

        public bool Contains(string key)
        {
            return items.ContainsKey(key);
        }

        public void Remove(string key)
        {
            items.Remove(key);
        }
    }
}
