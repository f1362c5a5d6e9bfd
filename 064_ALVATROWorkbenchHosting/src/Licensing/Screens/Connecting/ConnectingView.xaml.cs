namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Connecting
{
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// The connecting dialog; shown before the shell exists, so it is owned by no window.
   /// </summary>
   public partial class ConnectingView : DialogWindow
   {
      public ConnectingView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = ConnectingResources.Title,
            StartupLocation = WindowStartupLocation.CenterScreen,
            Resizable = false,
            IsOwned = false
         });
      }
   }
}
