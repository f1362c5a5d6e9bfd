namespace ALVATRO.Workbench.Shell.Commands
{
    using System;
    using System.Windows.Documents;
    using System.Windows.Input;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation.Commands;
    using ALVATRO.ToolPattern.Presentation.Shell;
    using ALVATRO.ToolPattern.Printing;

    /// <summary>
    /// Provides printing of main content area.
    /// </summary>
    public class PrintCommand : RoutedCommandModelBase
    {
        /// <summary>
        /// Holds print manager instance.
        /// </summary>
        private readonly IPrintManager manager;

        /// <summary>
        /// Holds workspace service.
        /// </summary>
        private readonly ITabbedWorkspaceService workspace;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintCommand"/> class.
        /// </summary>
        /// <param name="manager">Print manager instance.</param>
        /// <param name="workspace">Workspace service.</param>
        public PrintCommand(IPrintManager manager, ITabbedWorkspaceService workspace)
                : base(ApplicationCommands.Print)
        {
            // Both services are required because every execute and can-execute check reads the
            // workspace and printing goes through the manager.
            Requires.NotNull(manager, "manager");
            Requires.NotNull(workspace, "workspace");

            this.manager = manager;
            this.workspace = workspace;
            // Can-execute depends on the active content, so a change of active tab must ask the
            // command system to query OnCanExecute again.
            workspace.ActiveContentChanged += this.OnWorkspaceActiveContentChanged;
        }

        /// <summary>
        /// Called when workspace active content changed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void OnWorkspaceActiveContentChanged(object sender, EventArgs e)
        {
            // This triggers a fresh OnCanExecute, which enables or disables Print for the newly
            // active content.
            this.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Handles command execution.
        /// </summary>
        /// <param name="e">Command execution data.</param>
        protected override void OnExecuted(ExecutedRoutedEventArgs e)
        {
            // Only content that implements IDocumentPaginatorSource can be printed; anything else,
            // including null, gives null here.
            IDocumentPaginatorSource source = this.workspace.GetActiveContent() as IDocumentPaginatorSource;
            if (source != null)
            {
                // The event is marked handled only when a document was found, so other handlers
                // further along the route still see Print otherwise.
                e.Handled = true;
                // The print manager shows the dialog for the paginator of the active document.
                this.manager.PrintDialog(source.DocumentPaginator);
            }
        }

        /// <summary>
        /// Handles can execute logic.
        /// </summary>
        /// <param name="e">Execution status data.</param>
        protected override void OnCanExecute(CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            IDocumentPaginatorSource source = this.workspace.GetActiveContent() as IDocumentPaginatorSource;
            // Print is enabled only while the active workspace content can supply a paginator.
            e.CanExecute = source != null;
        }
    }
}
