namespace ALVATRO.Workbench.Activation.Screens.Wizard
{
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation.Dialogs;
   using ALVATRO.Workbench.Activation.Screens.Remaining;

   /// <summary>
   /// The activation wizard's window: the current screen's view; shown at startup, so owned by no window.
   /// </summary>
   public partial class WizardView : DialogWindow
   {
      public WizardView()
      {
         InitializeComponent();

         Dialog.SetMetadata(this, new DialogMetadata
         {
            Title = RemainingResources.Title,
            StartupLocation = WindowStartupLocation.CenterScreen,
            Resizable = false,
            IsOwned = false
         });
      }
   }
}
