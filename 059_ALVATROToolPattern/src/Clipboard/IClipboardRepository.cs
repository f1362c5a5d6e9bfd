using System;

namespace ALVATRO.ToolPattern.Clipboard
{
    // Defines a collection of clipboard elements.
    public interface IClipboardRepository
    {
        /// <summary>
        /// Raised with the affected key. Get, Insert and Remove take private keys, while the Public
        /// methods take a clipboard format name. The synchronization strategy sends only the
        /// workbench key to the private store.
        /// </summary>
        event EventHandler<ClipboardDataChangedEventArgs> DataChanged;

        // Gets a boolean value indicating if the clipboard contains a data object for the corresponding key.
        bool Contains(string key);

        // Gets the data object for the specified key from the clipboard.
        object Get(string key);

        // Gets the clipboard public data in the specified format.
        object GetPublic(string format);

        // Inserts the data object into the clipboard for the specified key.
        void Insert(string key, object data);

        // Inserts the data object into the public clipboard for the specified key.
        void InsertPublic(string format, object data);

        // Removes the data object from the clipboard for the corresponding key.
        void Remove(string key);

        // Removes the public clipboard data in the specified format.
        void RemovePublic(string format);

        // Removes all keys and values from the clipboard.
        void Clear();
    }
}
