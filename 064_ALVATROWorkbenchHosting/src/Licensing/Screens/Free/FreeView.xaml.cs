namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Free
{
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// The free licence (registration) dialog; shown before the shell exists, so it is owned by no window.
   /// </summary>
   public partial class FreeView : DialogWindow
   {
      public FreeView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = FreeResources.Title,
            StartupLocation = WindowStartupLocation.CenterScreen,
            Resizable = false,
            IsOwned = false
         });
      }
   }
}
