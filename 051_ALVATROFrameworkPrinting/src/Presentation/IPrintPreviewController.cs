using System;
using System.Windows.Documents;
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Framework.Printing.Presentation
{
    /// <summary>
    /// Represents a print preview controller.
    /// </summary>
    public interface IPrintPreviewController : IController
    {
        /// <summary>
        /// Gets a value indicating whether the printer is active.
        /// </summary>
        /// <value>
        /// <c>true</c> if printer is active; otherwise, <c>false</c>.
        /// </value>
        Boolean PrinterActive { get; }

        /// <summary>
        /// Print paginated document to printer directly.
        /// </summary>
        /// <param name="paginator">paginated document</param>
        void Print(DocumentPaginator paginator);

        /// <summary>
        /// Print printpreview  to printer directly.
        /// </summary>
        /// <param name="paginator">paginated document</param>
        void QuickPrint(DocumentPaginator paginator);

        /// <summary>
        /// Displays a <see cref="PageSetupViewModel" />
        /// </summary>
        void PageSetup();

        /// <summary>
        /// Display PrintPreview for given document paginator source.
        /// </summary>
        /// <param name="source">document paginator source</param>
        void Execute(IDocumentPaginatorSource source);
    }
}
