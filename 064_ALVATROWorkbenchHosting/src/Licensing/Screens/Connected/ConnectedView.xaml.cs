namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Connected
{
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// The no connection dialog; shown before the shell exists, so it is owned by no window.
   /// </summary>
   public partial class ConnectedView : DialogWindow
   {
      public ConnectedView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = ConnectedResources.Title,
            StartupLocation = WindowStartupLocation.CenterScreen,
            Resizable = false,
            IsOwned = false
         });
      }
   }
}
