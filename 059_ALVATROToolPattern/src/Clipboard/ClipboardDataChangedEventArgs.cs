using System;

namespace ALVATRO.ToolPattern.Clipboard
{
    // Provides information about a data change in the clipboard.
    public class ClipboardDataChangedEventArgs : EventArgs
    {
        // Initializes a new instance of the ClipboardDataChangedEventargsClass class with the specified key.
        public ClipboardDataChangedEventArgs(string key)
        {
            // The key is stored as given; null is not rejected.
            Key = key;
        }

        // Gets the key name.
        public string Key { get; private set; }
    }
}
