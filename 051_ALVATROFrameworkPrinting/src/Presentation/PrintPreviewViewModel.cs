/*
 * Drives the print preview dialog: it exposes zoom, a one-based page number and the page count
 * over the model, plus the commands the dialog binds to. Print, quick print and page setup are
 * handed to the controller, while zoom and page commands change local state. The model clamps page
 * moves, and the navigation commands re-query their enabled state after each move and whenever the
 * model's paginator changes. Closing raises Closed and drops the paginator.
 */
namespace ALVATRO.Framework.Printing.Presentation
{
   using System;

   using ALVATRO.ToolPattern.Presentation;
   using ALVATRO.ToolPattern.Presentation.ViewModels;
   using ALVATRO.ToolPattern.Presentation.Dialogs;
   using ALVATRO.ToolPattern.Presentation.Commands;

   public class PrintPreviewViewModel : 
      ViewModel<IPrintPreviewController, PrintPreviewModelView>,
      IDialogViewModel
   {
      public const Double ZoomStep = 10.0;

      private Double zoom = 100.0;

      public Double Zoom
      {
         get { return zoom; }
         set
         {
            // Clamped to 0..800 percent, so ZoomIn at 800 stays at 800 and ZoomOut at 0 stays at
            // 0.
            zoom = Math.Max(0, Math.Min(800, value));

            OnPropertyChanged(nameof(Zoom));
         }
      }
      
      public Int32 PageNumber
      {
         // Converts the model's zero-based index to the one-based number shown to the user; index
         // 0 reads as 1.
         get { return Model.PageNumber + 1; }
         set 
         { 
            // The model clamps the index, so with 3 pages setting 5 stores index 2, which reads
            // back as 3.
            Model.PageNumber = value - 1;
            OnPropertyChanged(nameof(PageNumber));
         }
      }

      public Int32 PageCount
      {
         get { return Model.Paginator?.PageCount ?? 0; }
      }

      public event EventHandler Closed;

      public PrintPreviewViewModel(IPrintPreviewController controller)
         : base(controller, new PrintPreviewModelView())
      {
         Initialize();
         // Without this subscription, a new paginator from the controller would leave PageCount,
         // PageNumber and the navigation commands showing the old document.
         Model.PaginatorChanged += OnPaginatorChanged;
      }

      protected override void InitializeComponent()
      {
         base.InitializeComponent();

         Commands.Add("Print",        CommandModelFactory.Create<Object>(OnCanPrint,         OnPrint));
         Commands.Add("QuickPrint",   CommandModelFactory.Create<Object>(OnCanQuickPrint,    OnQuickPrint));
         Commands.Add("PageSetup",    CommandModelFactory.Create<Object>(OnPageSetup));
         Commands.Add("ZoomIn",       CommandModelFactory.Create<Object>(OnZoomIn));
         Commands.Add("ZoomOut",      CommandModelFactory.Create<Object>(OnZoomOut));
         Commands.Add("FirstPage",    CommandModelFactory.Create<Object>(OnCanFirstPage,     OnFirstPage));
         Commands.Add("PreviousPage", CommandModelFactory.Create<Object>(OnCanPreviousPage,  OnPreviousPage));
         Commands.Add("NextPage",     CommandModelFactory.Create<Object>(OnCanNextPage,      OnNextPage));
         Commands.Add("LastPage",     CommandModelFactory.Create<Object>(OnCanLastPage,      OnLastPage));
      }

      private void OnPrint(Object sender, ExecutedEventArgs<Object> e)
      {
         var paginator = Model.Paginator;

         if (paginator != null)
         {
            Controller.Print(paginator);
         }
      }

      private void OnQuickPrint(Object sender, ExecutedEventArgs<Object> e)
      {
         var paginator = Model.Paginator;

         if (paginator != null)
         {
            Controller.QuickPrint(paginator);
         }
      }

      private void OnPageSetup(Object sender, ExecutedEventArgs<Object> e)
      {
         Controller.PageSetup();
      }

      private void OnZoomIn(Object sender, ExecutedEventArgs<Object> e)
      {
         Zoom += ZoomStep;
      }

      private void OnZoomOut(Object sender, ExecutedEventArgs<Object> e)
      {
         Zoom -= ZoomStep;
      }

      private void OnFirstPage(Object sender, ExecutedEventArgs<Object> e)
      {
         PageNumber = 1;
         RaiseNavigationChanged();
      }

      private void OnPreviousPage(Object sender, ExecutedEventArgs<Object> e)
      {
         PageNumber -= 1;
         RaiseNavigationChanged();
      }

      private void OnNextPage(Object sender, ExecutedEventArgs<Object> e)
      {
         PageNumber += 1;
         RaiseNavigationChanged();
      }

      private void OnLastPage(Object sender, ExecutedEventArgs<Object> e)
      {
         // PageCount is the one-based number of the last page; with zero pages the model clamps to
         // index 0, so PageNumber still reads 1.
         PageNumber = PageCount;
         RaiseNavigationChanged();
      }

      private void OnCanPrint(Object sender, CanExecuteEventArgs<Object> e)
      {
         e.CanExecute = Controller.PrinterActive;
      }

      private void OnCanQuickPrint(Object sender, CanExecuteEventArgs<Object> e)
      {
         e.CanExecute = Controller.PrinterActive;
      }

      private void OnCanFirstPage(Object sender, CanExecuteEventArgs<Object> e)
      {
         e.CanExecute = PageNumber > 1;
      }

      private void OnCanPreviousPage(Object sender, CanExecuteEventArgs<Object> e)
      {
         e.CanExecute = PageNumber > 1;
      }

      private void OnCanNextPage(Object sender, CanExecuteEventArgs<Object> e)
      {
         // With no paginator PageCount is 0 while PageNumber reads 1, so Next and Last stay
         // disabled.
         e.CanExecute = PageNumber < PageCount;
      }

      private void OnCanLastPage(Object sender, CanExecuteEventArgs<Object> e)
      {
         e.CanExecute = PageNumber < PageCount;
      }

      private void RaiseNavigationChanged()
      {
         Commands["FirstPage"].RaiseCanExecuteChanged();
         Commands["PreviousPage"].RaiseCanExecuteChanged();
         Commands["NextPage"].RaiseCanExecuteChanged();
         Commands["LastPage"].RaiseCanExecuteChanged();
      }

      private void OnPaginatorChanged(Object sender, EventArgs e)
      {
         OnPropertyChanged(nameof(PageCount));
         OnPropertyChanged(nameof(PageNumber));

         RaiseNavigationChanged();
      }

      public Boolean Close()
      {
         OnClosed();
         // Clearing the paginator resets the model and, through PaginatorChanged, the page count
         // and navigation state; Close always reports true.
         Model.Paginator = null;
         return true;
      }

      private void OnClosed()
      {
         Closed?.Invoke(this, EventArgs.Empty);
      }
   }
}
