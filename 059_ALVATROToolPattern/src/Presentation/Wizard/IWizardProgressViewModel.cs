/*
 * Progress view model holding a wizard context and its sequence of step view models.
 */
namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    using System.Collections.Generic;

    public interface IWizardProgressViewModel
    {
        IWizardContext Context { get; set; }

        IEnumerable<IWizardStepViewModel> Steps { get; set; }
    }
}
