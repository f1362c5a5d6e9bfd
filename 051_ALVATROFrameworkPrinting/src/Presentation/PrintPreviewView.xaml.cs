namespace ALVATRO.Framework.Printing.Presentation
{
   using System;
   using System.Globalization;
   using System.Windows;
   using System.Windows.Data;

   using ALVATRO.ToolPattern;
   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// The print preview dialog: a toolbar of the view model's commands over the current page.
   /// </summary>
   public partial class PrintPreviewView : DialogWindow
   {
      public PrintPreviewView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = PrintPreviewViewResources.Title,
            StartupLocation = WindowStartupLocation.CenterOwner,
            Width = 900,
            Height = 700,
            Resizable = true,
            IsOwned = true
         });
      }
   }

   /// <summary>
   /// Converts a zoom percentage to a scale factor: 100 gives 1.
   /// </summary>
   public class PercentToScaleConverter : IValueConverter
   {
      public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
      {
         return value is Double percent ? percent / 100.0 : 1.0;
      }

      public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
      {
         throw ExceptionBuilder.NotSupported();
      }
   }
}
