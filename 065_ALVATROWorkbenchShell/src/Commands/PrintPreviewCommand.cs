namespace ALVATRO.Workbench.Shell.Commands
{
    using System;
    using System.Windows.Documents;
    using System.Windows.Input;
    using ALVATRO.Framework.Printing.Presentation;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.Shell;

    /// <summary>
    /// Provide opening a print preview window for main workspace document.
    /// </summary>
    public class PrintPreviewCommand : RoutedCommandModelBase
    {
        /// <summary>
        /// Holds print preview controller instance.
        /// </summary>
        private readonly IPrintPreviewController controller;

        /// <summary>
        /// Holds workspace service.
        /// </summary>
        private readonly ITabbedWorkspaceService workspace;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintPreviewCommand"/> class.
        /// </summary>
        /// <param name="controller">Print preview controller.</param>
        /// <param name="workspace">Workspace service.</param>
        public PrintPreviewCommand(IPrintPreviewController controller, ITabbedWorkspaceService workspace)
            : base(ApplicationCommands.PrintPreview)
        {
            // Both dependencies are required; every check and every execution reads the workspace
            // and hands off to the controller.
            Requires.NotNull(controller, "controller");
            Requires.NotNull(workspace, "workspace");
            this.controller = controller;
            this.workspace = workspace;
            // This subscription keeps can-execute in step with the active tab, and Dispose removes
            // it again.
            workspace.ActiveContentChanged += this.OnWorkspaceActiveContentChanged;
        }

        /// <summary>
        /// Called when workspace active content changed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void OnWorkspaceActiveContentChanged(object sender, EventArgs e)
        {
            // The enabled state is derived from the active content, so it has to be re-queried on
            // each change.
            this.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Handles can execute logic.
        /// </summary>
        /// <param name="e">Execution status data.</param>
        protected override void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            // Preview is available only for content that implements IDocumentPaginatorSource; null
            // or other content disables it.
            IDocumentPaginatorSource source = this.workspace.GetActiveContent() as IDocumentPaginatorSource;
            e.CanExecute = source != null;
        }

        /// <summary>
        /// Handles command execution.
        /// </summary>
        /// <param name="e">Command execution data.</param>
        protected override void OnExecuted(ExecutedRoutedEventArgs e)
        {
            // Active content is read again here because it may have changed since the last
            // can-execute query.
            IDocumentPaginatorSource source = this.workspace.GetActiveContent() as IDocumentPaginatorSource;
            if (source != null)
            {
                // The controller receives the paginator source itself rather than its
                // DocumentPaginator.
                this.controller.Execute(source);
            }
        }

        /// <summary>
        /// Releases all resources being used by this instance.
        /// </summary>
        /// <param name="disposing">When true, releases all resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing happens only on explicit disposal, since during finalization the
            // workspace may already be gone.
            if (disposing)
            {
                // This removes the handler added in the constructor, so the workspace no longer
                // keeps this command alive.
                this.workspace.ActiveContentChanged -= this.OnWorkspaceActiveContentChanged;
            }

            base.Dispose(disposing);
        }
    }
}
