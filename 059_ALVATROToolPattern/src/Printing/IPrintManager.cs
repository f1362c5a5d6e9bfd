#region Using Directives

using System;
using System.Printing;
using System.Windows.Documents;
using ALVATRO.ToolPattern.ComponentModel;

#endregion

namespace ALVATRO.ToolPattern.Printing
{
    /// <summary>
    /// Interface for PrintManager.
	/// Defines contract for the print manager.
    /// </summary>
    public interface IPrintManager : IInitializable, IDisposable
    {
        /// <summary>
        /// Gets the flag indicating that PrintManager is ready to print document.
        /// </summary>
        bool IsReady { get; }

        /// <summary>
        /// Gets the default print queue on the default print server.
        /// </summary>
        /// <value>The default.</value>
        PrintQueue Default { get; }

        /// <summary>
        /// Prints the specified paginator using the specified print queue and
        /// print ticket with its page setup.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="ticket">The ticket.</param>
        /// <param name="setup">The page setup.</param>
        void Print(DocumentPaginator paginator, PrintQueue queue, PrintTicket ticket, PageSetup setup);
        /// <summary>
        /// Prints the specified paginator using the specified print queue and print ticket.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="ticket">The ticket.</param>
        void Print(DocumentPaginator paginator, PrintQueue queue, PrintTicket ticket);
        /// <summary>
        /// Prints the specified paginator using using the specified print queue.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <param name="queue">The queue.</param>
        void Print(DocumentPaginator paginator, PrintQueue queue);
        /// <summary>
        /// Prints the specified paginator using default print queue.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        void Print(DocumentPaginator paginator);
        /// <summary>
        /// Prints the specified paginator using the specified print queue and print ticket.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="setup">The page setup.</param>
        void Print(DocumentPaginator paginator, PrintQueue queue, PageSetup setup);
        /// <summary>
        /// Prints the specified paginator using default print queue.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <param name="setup">The page setup.</param>
        void Print(DocumentPaginator paginator, PageSetup setup);
        /// <summary>
        /// Shows print dialog and prints the specified paginator using defualt print queue and setup.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <param name="setup">The setup.</param>
        /// <returns>True if printed, false otherwise.</returns>
        bool PrintDialog(DocumentPaginator paginator, PageSetup setup);
        /// <summary>
        /// Shows print dialog and prints the specified paginator using defualt print queue and setup.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <returns>True if printed, false otherwise.</returns>
        bool PrintDialog(DocumentPaginator paginator);

        /// <summary>
        /// Shows print preview and prints the specified paginator using specified setup and default print queue.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <param name="setup">The page setup.</param>
        /// <returns>Document paginator.</returns>
        DocumentPaginator Preview(DocumentPaginator paginator, PageSetup setup);
        /// <summary>
        /// Shows print preview and prints the specified paginator.
        /// </summary>
        /// <param name="paginator">The paginator.</param>
        /// <returns>Document paginator.</returns>
        DocumentPaginator Preview(DocumentPaginator paginator);
    }
}
