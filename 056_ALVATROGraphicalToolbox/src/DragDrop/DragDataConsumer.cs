using System;
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.DragDrop
{
    /// <summary>
    /// Represents an object that can accept data supplied by a <see cref="IDragDataProvider"/> object.
    /// </summary>
    public class DragDataConsumer : IDragDataConsumer
    {
        private readonly IEnumerable<string> formats;
        private readonly string preferred;
        private readonly Predicate<object> accept;


        /// <summary>
        /// Initializes a new instance of the <see cref="DragDataConsumer" /> class.
        /// </summary>
        /// <param name="accept">A Predicate used to determine if data provided can be accepted.</param>
        /// <param name="formats">An array of string representations of data formats accepted.</param>
        /// <param name="preferred">The data format that should be preferred if more than one format is supported by the <see cref="IDragDataProvider" /> object.</param>
        public DragDataConsumer(Predicate<object> accept, string[] formats, string preferred)
        {
            // formats must be non-null with no null elements; preferred must be non-null but need
            // not appear in formats.
            Requires.NotNullOrNullElements(formats, "formats");
            Requires.NotNull(preferred, "preferred");

            // A null predicate means AcceptData accepts every object.
            this.accept = accept;
            this.formats = formats;
            this.preferred = preferred;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DragDataConsumer" /> class.
        /// </summary>
        /// <param name="accept">A Predicate used to determine if data provided can be accepted.</param>
        /// <param name="format">The data format accepted.</param>
        public DragDataConsumer(Predicate<object> accept, string format)
            : this(accept, new[] { format }, format)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DragDataConsumer" /> class.
        /// </summary>
        /// <param name="format">The data format accepted.</param>
        public DragDataConsumer(string format)
            : this(null, format)
        {
        }

        /// <summary>
        /// Determines if a particular data format is one supported by this object.
        /// </summary>
        /// <param name="format">The data format to test.</param>
        /// <returns>true if data of the indicated format can be accepted; otherwise false.</returns>
        public virtual bool AcceptDataFormat(string format)
        {
            // Exact, case-sensitive format match.
            return formats.Contains(format);
        }

        /// <summary>
        /// Determines the most appropriate format for this object when more than one is supported based on a list of formats supplied.
        /// </summary>
        /// <param name="formats"></param>
        /// <returns>The preferred data format.</returns>
        /// <remarks>
        /// This method returns the first format in the list provided that is accepted by this object. 
        /// The only exception is if the preferred format passed to the constructor is also supported 
        /// and appears in the list it will be returned regardless of its position in the list.
        /// </remarks>
        public virtual string FindPreferredDataFormat(string[] formats)
        {
            if (formats != null)
            {
                // The preferred format wins whenever the caller offers it, whatever its position
                // in the offered list and whether or not it is in this consumer's own formats.
                if (formats.Contains(preferred))
                {
                    return preferred;
                }

                // Otherwise this consumer's own order decides, not the order of the offered list.
                foreach (var format in this.formats)
                {
                    if (formats.Contains(format))
                    {
                        return format;
                    }
                }
            }
            // With no offered list or no match, returns the same key under which DragManager
            // stores the IDragDataProvider object in the drag data.
            return "http://zallanex-electric.com/dragdrop/dataprovider";
        }

        /// <summary>
        /// Determines whether the specified data can be accepted. 
        /// </summary>
        /// <param name="data">The data to test for acceptability.</param>
        /// <returns>true if the specified data can be accepted; otherwise false.</returns>
        public virtual bool AcceptData(object data)
        {
            if (accept == null)
            {
                return true;
            }

            return accept(data);
        }
    }
}
