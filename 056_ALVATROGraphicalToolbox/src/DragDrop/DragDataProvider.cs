using System;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.DragDrop
{
    /// <summary>
    /// Represents an object that can provide data to a <see cref="IDragDataConsumer"/> object.
    /// </summary>
    public class DragDataProvider : IDragDataProvider
    {
        private readonly string format;
        private readonly Func<object> provide;
        private readonly Action<object> unparent;


        /// <summary>
        /// Initializes a new instance of the <see cref="DragDataProvider"/> class.
        /// </summary>
        /// <param name="format">The data format passed to the <see cref="IDragDataConsumer"/>. Cannot be null.</param>
        /// <param name="provide">A delegate used to provide the actual data. The dolegate must provide an object when called, it must not provide null.</param>
        /// <param name="unparent">A deleate used to remove the data item from its original parent.</param>
        /// <exception cref="ArgumentNullException">format is null reference or provide is null reference.</exception>
        public DragDataProvider(string format, Func<object> provide, Action<object> unparent)
        {
            // format and provide are required; unparent may be null.
            Requires.NotNull(format, "format");
            Requires.NotNull(provide, "provide");

            this.format = format;
            this.provide = provide;
            this.unparent = unparent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DragDataProvider"/> class.
        /// </summary>
        /// <param name="format">The data format passed to the <see cref="IDragDataConsumer"/>. Cannot be null.</param>
        /// <param name="provide">A delegate used to provide the actual data. The dolegate must provide an object when called, it must not provide null.</param>
        /// <exception cref="ArgumentNullException">format is null reference or provide is null reference.</exception>
        public DragDataProvider(string format, Func<object> provide)
            : this(format, provide, null)
        {
        }


        /// <summary>
        /// Provides the actual data that is delivered to a <see cref="IDragDataConsumer"/> object.
        /// </summary>
        /// <returns>The object to provide through the drag and drop operation. The value provided to ths method should not be null.</returns>
        public virtual object ProvideData()
        {
            // No null check is made here; when this returns null, DragManager puts no data at all
            // into the drag data object.
            return provide();
        }

        /// <summary>
        /// Removes the data from its original parent container when the drag operation results in a Move operation. You may also take any other actions as needed such as notifying the original parent that the item was dragged away.
        /// </summary>
        /// <param name="data">The data object to remove.</param>
        public virtual void UnparentData(object data)
        {
            // Without an unparent delegate this does nothing, so the source keeps the item.
            if (unparent != null)
            {
                unparent(data);
            }
        }

        /// <summary>
        /// Gets the format of the data provided by the provider object.
        /// </summary>
        /// <returns>The format of the data the provider can provide.</returns>
        public virtual string GetFormat()
        {
            // This format is the key under which DragManager stores the provided data.
            return format;
        }
    }
}
