namespace ALVATRO.Framework.Printing.Presentation
{
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// The page setup dialog: paper size, margins and scale to fit.
   /// </summary>
   public partial class PageSetupView : DialogWindow
   {
      public PageSetupView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = PageSetupViewResources.Title,
            StartupLocation = WindowStartupLocation.CenterOwner,
            Resizable = false,
            IsOwned = true
         });
      }
   }
}
