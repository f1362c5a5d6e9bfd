/*
 * Wizard dialog view model with a settable troubleshooting context and a read-only close-wizard
 * flag.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    using ALVATRO.ToolPattern.Presentation.Dialogs;

    public interface ITroubleshootingWizardViewModel : IDialogViewModel
    {
        ITroubleshootingContext TroubleshootingContext { get; set; }

        bool CloseWizardChecked { get; }
    }
}
