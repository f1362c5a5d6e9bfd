using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace ALVATRO.Framework.Printing.Presentation.Commands
{
    /// <summary>
    /// Represents a command for displaying a print preview view.
    /// </summary>
    public sealed class PrintPreviewCommand : RoutedCommandModelBase
    {
        private readonly IPrintPreviewController controller;
        private readonly ITabbedWorkspaceService workspace;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintPreviewCommand"/> class.
        /// </summary>
        /// <param name="controller">The print preview controller instance.</param>
        /// <param name="workspace">The tabbed workspace service instance.</param>
        public PrintPreviewCommand(IPrintPreviewController controller, ITabbedWorkspaceService workspace)
            : base(ShellCommands.PrintPreview)
        {
            Requires.NotNull(controller, nameof(controller));
            Requires.NotNull(workspace, nameof(workspace));

            this.controller = controller;
            this.workspace = workspace;

            // Subscribing lets the command re-query its availability whenever the active tab
            // changes, since CanExecute falls back to the active content. The handler is removed
            // in Dispose, so the workspace never keeps a disposed command alive.
            workspace.ActiveContentChanged += OnWorkspaceActiveContentChanged;
        }

        private void OnWorkspaceActiveContentChanged(object sender, EventArgs e) => RaiseCanExecuteChanged();

        /// <summary>
        /// Returns a boolean value indicating whether the command can execute its operation.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        /// <returns><c>True</c> if the command can execute; otherwise <c>false</c>.</returns>
        public override bool CanExecute(object parameter) =>
            (parameter as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource) != null;

        /// <summary>
        /// Executes the command operation.
        /// </summary>
        /// <param name="parameter">The command parameter.</param>
        public override void Execute(object parameter)
        {
            // An explicit parameter wins over the active tab; content that is not an
            // IDocumentPaginatorSource is treated as absent, and nothing happens when neither
            // source qualifies.
            var documentPaginatorSource = parameter as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource;
            if (documentPaginatorSource != null)
                controller.Execute(documentPaginatorSource);
        }

        /// <summary>
        /// Called when the command needs to determine whether it can execute its operation.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event information.</param>
        public override void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The base handler gets the first chance; if it marks the event handled, its
            // CanExecute result stands and the paginator check is skipped.
            OnCanExecute(e);
            if (e.Handled)
                return;

            // The same resolution order as Execute is used, so the routed and direct paths agree
            // on availability.
            var documentPaginatorSource = e.Parameter as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource;
            e.CanExecute = documentPaginatorSource != null;
        }

        /// <summary>
        /// Called when the command needs to execute its operation.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event information.</param>
        public override void OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A handler in the base class that marks the event handled suppresses the preview
            // entirely.
            OnExecuted(e);
            if (e.Handled)
                return;

            var documentPaginatorSource = e.Parameter as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource;
            if (documentPaginatorSource != null)
            {
                // The event is marked handled only when a preview is actually shown, so with no
                // printable content the routed event keeps bubbling to other handlers.
                e.Handled = true;
                controller.Execute(documentPaginatorSource);
            }
        }

        /// <summary>
        /// Disposes the resources managed by the class instance.
        /// </summary>
        /// <param name="disposing"><c>True</c> if the instance is being disposed; <c>false</c> if the instance is being finalized.</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing only on explicit disposal; during finalization the workspace may
            // already be collected, so it is not touched.
            if (disposing)
                workspace.ActiveContentChanged -= OnWorkspaceActiveContentChanged;
            base.Dispose(disposing);
        }
    }
}
