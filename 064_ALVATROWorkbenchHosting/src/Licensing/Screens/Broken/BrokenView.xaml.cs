namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Broken
{
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation.Dialogs;

   /// <summary>
   /// The broken licence dialog; shown before the shell exists, so it is owned by no window.
   /// </summary>
   public partial class BrokenView : DialogWindow
   {
      public BrokenView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = BrokenResources.Title,
            StartupLocation = WindowStartupLocation.CenterScreen,
            Resizable = false,
            IsOwned = false
         });
      }
   }
}
