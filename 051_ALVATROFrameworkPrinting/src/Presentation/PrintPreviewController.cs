/*
 * Runs the print preview dialog for a document and carries out the print, quick print and page
 * setup requests coming from it. Execute creates the preview view model once and reuses it on
 * later calls, resets zoom, and loads a preview paginator from the print manager before showing
 * the dialog. While the dialog is shown, the controller listens for page setup changes, stores the
 * new setup and rebuilds the preview with it. The setup field is cleared when Show returns, so
 * Print, QuickPrint and PageSetup use the default setup outside a preview session.
 */
namespace ALVATRO.Framework.Printing.Presentation
{
   using System;
   using System.Windows.Documents;

   using ALVATRO.ToolPattern;
   using ALVATRO.ToolPattern.Printing;
   using ALVATRO.ToolPattern.Unity;
   using ALVATRO.ToolPattern.WorkItems;
   using ALVATRO.ToolPattern.Presentation.Dialogs;
   using ALVATRO.ToolPattern.Presentation.Shell;

   public class PrintPreviewController :
      IPrintPreviewController
   {
      private readonly WorkItem          workItem;
      private readonly IPrintManager     printManager;
      private readonly IDialogManager    dialogManager;
      private readonly IPageSetupController pageSetupController;
      private readonly ITabbedWorkspaceService workspace;
      private PrintPreviewViewModel      viewModel;
      private DefaultPageSetup           setup;

      public Boolean PrinterActive => printManager.IsReady;
      public WorkItem WorkItem => workItem;

      public PrintPreviewController(
         WorkItem workItem, IPrintManager printManager, IDialogManager dialogManager, ITabbedWorkspaceService workspace, IPageSetupController pageSetup)
      {
         Requires.NotNull(workItem,      "workItem");
         Requires.NotNull(printManager,  "printManager");
         Requires.NotNull(dialogManager, "dialogManager");
         Requires.NotNull(workspace, "workspace");
         Requires.NotNull(pageSetup,     "pageSetup");

         this.workItem       = workItem;
         this.printManager   = printManager;
         this.dialogManager  = dialogManager;
         this.workspace      = workspace;
         this.pageSetupController = pageSetup;

         // The print manager is initialized only if it is not already ready.
         Initialize();
      }

      private void Initialize()
      {
         if (!printManager.IsReady)
         {
            printManager.Initialize();
         }
      }

      private void OnPageSetupChanged(Object sender, PageSetupChangedEventArgs e)
      {
         setup = e.PageSetup;
         // The preview is rebuilt from the paginator currently in the model, and assigning it
         // sends the preview back to the first page.
         viewModel.Model.Paginator = printManager.Preview(viewModel.Model.Paginator, setup);
      }

      public void Execute()
      {         
         if (workspace.GetActiveContent() is IDocumentPaginatorSource source) 
         {
            Execute(source);
         }
      }

      public void Execute(IDocumentPaginatorSource source)
      {
         Requires.NotNull(source, "source");

         if (viewModel == null)
         {
            // Local reference required to please the compiler in the case of the static extension method
            IPrintPreviewController local = this;
            // The controller is passed into the container so the view model's constructor receives
            // this instance.
            viewModel = workItem.With(local).GetInstance<PrintPreviewViewModel>();
         }

         viewModel.Zoom = 100.0;
         viewModel.Model.Paginator = printManager.Preview(source.DocumentPaginator);

         try
         {
            // The handler is attached only around Show and removed in finally, even if Show
            // throws, so setup changes made outside this preview leave the view model alone.
            pageSetupController.PageSetupChanged += OnPageSetupChanged;
            dialogManager.Show(viewModel, false, true);
         }
         finally
         {
            pageSetupController.PageSetupChanged -= OnPageSetupChanged;
            // Clearing the setup means the next preview session starts from the default setup
            // again.
            setup = null;
         }
      }

      public void Print(DocumentPaginator paginator)
      {         
         if (printManager.IsReady)
         {
            // Uses the setup picked during this preview, or the default one; nothing happens when
            // the print manager is not ready.
            printManager.PrintDialog(paginator, setup ?? DefaultPageSetup.Default);
         }
      }
      
      public void QuickPrint(DocumentPaginator paginator)
      {         
         if (printManager.IsReady)
         {
            printManager.Print(paginator, setup ?? DefaultPageSetup.Default);
         }
      }

      public void PageSetup()
      {
         pageSetupController.Execute(setup ?? DefaultPageSetup.Default);
      }
   }
}
