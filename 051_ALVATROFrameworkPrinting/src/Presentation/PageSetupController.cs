namespace ALVATRO.Framework.Printing.Presentation
{
   using System;

   using ALVATRO.ToolPattern;
   using ALVATRO.ToolPattern.Unity;
   using ALVATRO.ToolPattern.WorkItems;
   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// Shows the page setup dialog and saves the chosen setup into <see cref="DefaultPageSetup.Default"/>,
   /// announcing it through <see cref="PageSetupChanged"/>.
   /// </summary>
   public class PageSetupController : IPageSetupController
   {
      private readonly WorkItem       workItem;
      private readonly IDialogManager dialogManager;

      public WorkItem WorkItem => workItem;

      public event EventHandler<PageSetupChangedEventArgs> PageSetupChanged;

      public PageSetupController(WorkItem workItem, IDialogManager dialogManager)
      {
         Requires.NotNull(workItem,      "workItem");
         Requires.NotNull(dialogManager, "dialogManager");

         this.workItem      = workItem;
         this.dialogManager = dialogManager;
      }

      public void Execute()
      {
         Execute(DefaultPageSetup.Default);
      }

      public void Execute(DefaultPageSetup pageSetup)
      {
         Requires.NotNull(pageSetup, "pageSetup");

         // Local reference required to please the compiler in the case of the static extension method
         IPageSetupController local = this;
         var viewModel = workItem.With(local).GetInstance<PageSetupViewModel>();
         viewModel.Load(pageSetup);

         dialogManager.Show(viewModel, false, true);
      }

      public void Save(DefaultPageSetup pageSetup)
      {
         Requires.NotNull(pageSetup, "pageSetup");

         DefaultPageSetup.Default.Assign(pageSetup);

         PageSetupChanged?.Invoke(this, new PageSetupChangedEventArgs(pageSetup));
      }
   }
}
