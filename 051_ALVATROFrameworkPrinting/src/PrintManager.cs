/*
 * Prints WPF paginated documents through the local print server, wrapping each paginator so that
 * every page gets a header, footer, margins and optional fit-to-page scaling from a PageSetup. The
 * constructor routes Initialize through UIDispatcher.Current. Initialize opens a LocalPrintServer
 * and reads its default queue; on a PrintSystemException it disposes the server and logs, which
 * leaves IsReady false. Members that use the default queue call CheckInitialized first. Every
 * Print overload ends in the four-argument one, which, like PrintDialog, sends a
 * PreviewDocumentPaginator, reusing one already passed in rather than wrapping it again.
 */
using System;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Printing;

namespace ALVATRO.Framework.Printing
{
    /// <summary>
    /// The server field is the only state, and null means not ready, whether initialization failed
    /// or the object was disposed.
    /// </summary>
    public class PrintManager : IPrintManager, IInitializable, IDisposable
    {
        // Members

        private LocalPrintServer server;

        // Properties

        public Boolean IsReady { get { return this.server != null; } }

        public PrintQueue Default
        {
            get
            {
                // Throws InvalidOperation when the server could not be created or has been
                // disposed.
                this.CheckInitialized();
                return this.server.DefaultPrintQueue;
            }
        }

        // Constructors

        public PrintManager()
        {
            // If a PrintSystemException occurs, the object is still constructed, only with IsReady
            // false.
            UIDispatcher.Current.Invoke(this.Initialize);
        }

        // Methods

        public void Initialize()
        {
            // Does nothing once a server exists, so calling it again only retries after a failure.
            if (this.server == null)
            {
                try
                {
                    this.server = new LocalPrintServer();

                    // Force DefaultPrintQueue being initialized now.
                    // So, exception could be checked in a proper way.

                    var queue = this.server.DefaultPrintQueue;
                }
                catch (PrintSystemException exception)
                {
                    // If an error occurs, server gets freed,
                    // so later unfreed call are not realized.

                    if (this.server != null)
                    {
                        // Disposing and nulling here keeps IsReady false and makes
                        // CheckInitialized throw, instead of keeping a server whose default queue
                        // failed.
                        this.server.Dispose();
                        this.server = null;
                    }

                    // Only PrintSystemException is caught and logged; other exception types
                    // propagate to the caller.
                    Logger.Error(
                        LogConstants.LogSource,
                        4,
                        Messages.PrintManagerError,
                        null,
                        exception);
                }
            }
        }

        /// <summary>
        /// Guards members that read server.DefaultPrintQueue directly.
        /// </summary>
        protected void CheckInitialized()
        {
            if (this.server == null)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.PrintManagerNotInitialized);
            }
        }

        // IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// There is no finalizer, so a call with disposing false does nothing; repeated calls are
        /// harmless because the field is nulled.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (this.server != null)
                {
                    this.server.Dispose();
                    this.server = null;
                }
            }
        }

        // Members

        private class PreviewDocumentPaginator : DocumentPaginator
        {
            // Members

            private static readonly ConditionalWeakTable<Visual, ContainerVisual> containers =
                new ConditionalWeakTable<Visual, ContainerVisual>();

            /// <summary>
            /// Page count, validity and source come straight from this paginator, so only the
            /// rendering of each page differs.
            /// </summary>
            private readonly DocumentPaginator paginator;
            private readonly PageSetup setup;

            /// <summary>
            /// Size, margin and scaleFit are read from the setup once at construction; header and
            /// footer are still requested from the setup on each GetPage.
            /// </summary>
            private Thickness margin;
            private Size size;

            private Boolean scaleFit;

            // Properties

            internal DocumentPaginator Paginator { get { return this.paginator; } }

            public override Boolean IsPageCountValid { get { return this.paginator.IsPageCountValid; } }

            public override Int32 PageCount { get { return this.paginator.PageCount; } }

            public override Size PageSize
            {
                get { return this.size; }
                // The page size is set only by the PageSetup; assigning it throws NotSupported.
                set { throw ExceptionBuilder.NotSupported(); }
            }

            public override IDocumentPaginatorSource Source { get { return this.paginator.Source; } }

            // Constructors

            internal PreviewDocumentPaginator(DocumentPaginator paginator, PageSetup setup)
            {
                this.paginator = paginator;
                this.setup = setup;

                this.size = setup.Size;
                this.margin = setup.Margin;
                this.scaleFit = setup.ScaleFit;
            }

            // Methods

            public override DocumentPage GetPage(Int32 pageNumber)
            {
                // Gets page and create a ContainerVisual to hold everything.

                var page = this.paginator.GetPage(pageNumber) ?? DocumentPage.Missing;
                // Root of the page; header, content and footer are added as its children in that
                // order.
                var visual = new ContainerVisual();

                // Creates header, if defined.

                var header = this.setup.GetHeader(pageNumber, this.margin, this);

                if (header != null)
                {
                    var container = new ContainerVisual();
                    container.Children.Add(header);
                    visual.Children.Add(container);
                }

                // Adds content.

                if (page.Visual != null)
                {
                    ContainerVisual container;

                    // Gets visual from container or create one.

                    if (containers.TryGetValue(page.Visual, out container))
                    {
                        // If source visual already have a ContainerVisual as parent, clear it.

                        var parent = container.Parent as ContainerVisual;

                        if (parent != null)
                        {
                            // A visual can have only one parent, and the cached container is
                            // reused for the same page visual on every call. Removing it from the
                            // previous page root detaches it so the Add below does not throw,
                            // while that old root keeps its header and footer.
                            parent.Children.Remove(container);
                        }
                    }
                    else
                    {
                        // On the first request for a page visual, it is wrapped and cached; the
                        // weak table lets the entry go once the page visual is collected.
                        container = new ContainerVisual();
                        container.Children.Add(page.Visual);
                        containers.Add(page.Visual, container);
                    }

                    // Printable area inside the margins, e.g. an 800 by 1000 page with 50 on every
                    // side gives 700 by 900.
                    var width = this.size.Width - this.margin.Left - this.margin.Right;
                    var height = this.size.Height - this.margin.Top - this.margin.Bottom;
                    // Takes the tighter of the two ratios, e.g. content of 1400 by 900 in a 700 by
                    // 900 area gives min(0.5, 1) = 0.5.
                    var factor = Math.Min(width / container.DescendantBounds.Width, height / container.DescendantBounds.Height);
                    var group = new TransformGroup();

                    // Content larger than the area is always shrunk; smaller content is enlarged
                    // only when scaleFit is set.
                    if (factor < 1 || this.scaleFit)
                    {
                        group.Children.Add(new ScaleTransform(factor, factor));

                        // With scaleFit the slack is split evenly: in the example, x = 50 + (700 -
                        // 700) / 2 = 50 and y = 50 + (900 - 450) / 2 = 275; without it the content
                        // sits at the top-left margin corner.
                        var x = this.margin.Left + (this.scaleFit ? (width - (factor * container.DescendantBounds.Width)) / 2 : 0);
                        var y = this.margin.Top + (this.scaleFit ? (height - (factor * container.DescendantBounds.Height)) / 2 : 0);

                        // Added after the scale, so the offsets are in page units and are not
                        // scaled.
                        group.Children.Add(new TranslateTransform(x, y));
                    }
                    else
                    {
                        group.Children.Add(new TranslateTransform(this.margin.Left, this.margin.Top));
                    }

                    // The cached container's transform is replaced on each call, so transforms
                    // from earlier calls do not accumulate.
                    container.Transform = group;

                    visual.Children.Add(container);
                }

                // Creates footer, if defined.

                var footer = this.setup.GetFooter(pageNumber, this.margin, this);

                if (footer != null)
                {
                    var container = new ContainerVisual();
                    container.Children.Add(footer);
                    visual.Children.Add(container);
                }

                // Returns a new page.

                return new DocumentPage(visual, this.size, new Rect(this.size), new Rect(this.size));
            }
        }

        // IPrintManager

        public void Print(DocumentPaginator paginator, PrintQueue queue, PrintTicket ticket, PageSetup setup)
        {
            Requires.NotNull(paginator, nameof(paginator));
            Requires.NotNull(queue, nameof(queue));
            Requires.NotNull(ticket, nameof(ticket));
            Requires.NotNull(setup, nameof(setup));

            var writer = PrintQueue.CreateXpsDocumentWriter(queue);
            // An already wrapped paginator is sent as is, so its own setup is used and the setup
            // argument is ignored.
            writer.Write(paginator as PreviewDocumentPaginator ?? this.Preview(paginator, setup), ticket);
        }

        public void Print(DocumentPaginator paginator, PrintQueue queue, PrintTicket ticket)
        {
            this.Print(paginator, queue, ticket, DefaultPageSetup.Default);
        }

        public void Print(DocumentPaginator paginator, PrintQueue queue)
        {
            // Ticket falls back from the user ticket to the queue default to a blank one; a null
            // queue still fails the NotNull check downstream.
            this.Print(paginator, queue, queue?.UserPrintTicket ?? queue?.DefaultPrintTicket ?? new PrintTicket(), DefaultPageSetup.Default);
        }

        public void Print(DocumentPaginator paginator)
        {
            // Uses the default queue with the queue's ticket and DefaultPageSetup.
            this.CheckInitialized();
            this.Print(paginator, this.server.DefaultPrintQueue);
        }

        public void Print(DocumentPaginator paginator, PrintQueue queue, PageSetup setup)
        {
            this.Print(paginator, queue, queue?.UserPrintTicket ?? queue?.DefaultPrintTicket ?? new PrintTicket(), setup);
        }

        public void Print(DocumentPaginator paginator, PageSetup setup)
        {
            this.CheckInitialized();
            this.Print(paginator, this.server.DefaultPrintQueue, setup);
        }

        public Boolean PrintDialog(DocumentPaginator paginator, PageSetup setup)
        {
            // Needs no initialized server, since the dialog chooses the printer itself.
            var dialog = new System.Windows.Controls.PrintDialog();
            var result = dialog.ShowDialog();

            if (result == true)
            {
                // The job description is left empty; the return value tells only whether the user
                // confirmed the dialog.
                dialog.PrintDocument(paginator as PreviewDocumentPaginator ?? this.Preview(paginator, setup), string.Empty);
                return true;
            }

            return false;
        }

        public Boolean PrintDialog(DocumentPaginator paginator)
        {
            return this.PrintDialog(paginator, DefaultPageSetup.Default);
        }

        public DocumentPaginator Preview(DocumentPaginator paginator, PageSetup setup)
        {
            Requires.NotNull(paginator, nameof(paginator));
            Requires.NotNull(setup, nameof(setup));

            // If it's a preview, returns the unwrapped DocumentPaginator.

            var preview = paginator as PreviewDocumentPaginator;

            // Unwrapping keeps wrappers from nesting, so margins, header and footer are applied
            // once and the new setup replaces the old one.
            return new PreviewDocumentPaginator(
                preview != null ? preview.Paginator : paginator,
                setup);
        }

        public DocumentPaginator Preview(DocumentPaginator paginator)
        {
            return this.Preview(paginator, DefaultPageSetup.Default);
        }
    }
}
