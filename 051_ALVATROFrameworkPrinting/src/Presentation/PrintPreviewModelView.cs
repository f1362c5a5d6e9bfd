/*
 * Holds the paginator shown in the preview and the zero-based index of the current page. Assigning
 * a paginator resets the page to 0, notifies both properties and raises PaginatorChanged so the
 * view model can refresh its page count and navigation.
 */
namespace ALVATRO.Framework.Printing.Presentation
{
   using System;
   using System.Windows.Documents;
   using ALVATRO.ToolPattern;
   using ALVATRO.ToolPattern.Presentation.Data;

   public class PrintPreviewModelView : ModelView
   {
      private DocumentPaginator paginator;
      private Int32             pageNumber;

      public DocumentPaginator Paginator
      {
         get { return paginator; }
         set 
         {
            paginator   = value;
            pageNumber  = 0;

            OnPropertyChanged(nameof(Paginator));
            OnPropertyChanged(nameof(PageNumber));

            OnPaginatorChanged();
         }
      }
      
      public Int32 PageNumber
      {
         get { return pageNumber; }
         set 
         { 
            // Clamped into 0..PageCount-1, or to 0 with no paginator; for example with 5 pages, 7
            // becomes 4 and -1 becomes 0.
            pageNumber = Math.Max(0, Math.Min(value, paginator != null ? paginator.PageCount - 1 : 0));
            OnPropertyChanged(nameof(PageNumber));
         }
      }

      internal PrintPreviewModelView()
      {
      }

      internal event EventHandler PaginatorChanged;
     
      private void OnPaginatorChanged()
      {
         Event.Raise(PaginatorChanged, this);
      }
   }
}
