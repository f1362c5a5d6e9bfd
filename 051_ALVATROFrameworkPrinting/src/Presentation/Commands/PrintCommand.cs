/*
 * Routes the shell Print command to the print manager's print dialog. The document to print is the
 * command parameter if it is a document paginator source, otherwise the workspace's active
 * content; with neither, the command is disabled and does nothing. The active content can change
 * without any input, so the command listens for workspace content changes to re-query its enabled
 * state, and stops listening on disposal.
 */
namespace ALVATRO.Framework.Printing.Presentation.Commands
{
   using System;
   using System.Windows.Documents;
   using ALVATRO.ToolPattern;
   using ALVATRO.ToolPattern.Printing;
   using ALVATRO.ToolPattern.Presentation.Commands;
   using ALVATRO.ToolPattern.Presentation.Shell;

   public sealed class PrintCommand : RoutedCommandModelBase
   {
      private readonly IPrintManager         manager;
      private readonly ITabbedWorkspaceService workspace;

      public PrintCommand(IPrintManager manager, ITabbedWorkspaceService workspace) 
         : base(ShellCommands.Print)
      {
         Requires.NotNull(manager, nameof(manager));
         Requires.NotNull(workspace, nameof(workspace));
   
         this.manager     = manager;
         this.workspace   = workspace;

         // This subscription keeps the command referenced by the workspace until Dispose removes
         // it.
         workspace.ActiveContentChanged += OnWorkspaceActiveContentChanged;
      }

      private void OnWorkspaceActiveContentChanged(Object sender, EventArgs e)
      {
         RaiseCanExecuteChanged();
      }

      public override Boolean CanExecute(Object parameter)
      {
         return (parameter as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource) != null;
      }

      public override void Execute(Object parameter)
      {
         var source = parameter as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource;

         if (source != null)
         {
            manager.PrintDialog(source.DocumentPaginator);
         }
      }

      public override void OnCanExecute(Object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
      {
         // The base handling runs first; if it marks the event handled, its answer stands and the
         // fallback below is skipped.
         OnCanExecute(e);

         if (e.Handled)
         { 
            return;
         }

         // The parameter wins over the active content, so a caller can print a specific document
         // even when another tab is active.
         var source = e.Parameter  as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource;
         e.CanExecute = source != null;
      }
      
      public override void OnExecuted(Object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
      {
         OnExecuted(e);

         if (e.Handled)
         { 
            return;
         }

         var source = e.Parameter  as IDocumentPaginatorSource ?? workspace.GetActiveContent() as IDocumentPaginatorSource;

         if (source != null)
         { 
            // Handled is set only when a source is found, so with nothing printable the routed
            // event stays unhandled for other handlers.
            e.Handled = true;
            manager.PrintDialog(source.DocumentPaginator);
         }
      }
      
      protected override void Dispose(Boolean disposing)
      {
         if (disposing)
         {
            workspace.ActiveContentChanged -= OnWorkspaceActiveContentChanged;
         }
         
         base.Dispose(disposing);
      }
   }
}
