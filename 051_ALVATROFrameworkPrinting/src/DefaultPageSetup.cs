using System;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Printing;

namespace ALVATRO.Framework.Printing
{
    /// <summary>
    /// A page setup of size, margin and scale-to-fit only, without header or footer. <see cref="Default"/>
    /// is the setup used when no other is given; the page setup dialog saves into it.
    /// </summary>
    [Serializable]
    public class DefaultPageSetup : PageSetup
    {
        private static readonly DefaultPageSetup @default = new DefaultPageSetup();

        public DefaultPageSetup()
        {
        }

        protected DefaultPageSetup(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the page setup of the application.
        /// </summary>
        public static DefaultPageSetup Default
        {
            get { return @default; }
        }

        public override Visual GetHeader(Int32 pageNumber, Thickness pageMargin, DocumentPaginator paginator)
        {
            return null;
        }

        public override Visual GetFooter(Int32 pageNumber, Thickness pageMargin, DocumentPaginator paginator)
        {
            return null;
        }

        /// <summary>
        /// Takes size, margin and scale-to-fit of <paramref name="source"/>.
        /// </summary>
        internal void Assign(PageSetup source)
        {
            Requires.NotNull(source, "source");

            // The margin is cleared first, as the size must hold the current margin and the margin
            // must fit in the current size.
            Margin = new Thickness(0);
            Size = source.Size;
            Margin = source.Margin;
            ScaleFit = source.ScaleFit;
        }
    }
}
