namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Commercial
{
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// The commercial licence dialog; shown before the shell exists, so it is owned by no window.
   /// </summary>
   public partial class CommercialView : DialogWindow
   {
      public CommercialView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = CommercialResources.Title,
            StartupLocation = WindowStartupLocation.CenterScreen,
            Resizable = false,
            IsOwned = false
         });
      }
   }
}
