/*
 * URI-shaped string constants naming wizard skins: the main view, the progress view, progress
 * items in normal and active state, and the wizard button.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{
    public class WizardSkins
    {
        public const string WizardView = "http://zallanex-electric.com/2011/skins/Wizard/WizardView";
        public const string WizardProgressView = "http://zallanex-electric.com/2011/skins/Wizard/WizardProgressView";
        public const string ProgressItem = "http://zallanex-electric.com/2011/skins/Wizard/ProgressItem";
        public const string ProgressActiveItem = "http://zallanex-electric.com/2011/skins/Wizard/ProgressActiveItem";
        public const string WizardButton = "http://zallanex-electric.com/2011/skins/Wizard/WizardButton";
        /// <summary>
        /// Follows the same path pattern but ends in BackgroundBrush rather than a view or item
        /// name.
        /// </summary>
        public const string BackgroundBrush = "http://zallanex-electric.com/2011/skins/Wizard/BackgroundBrush";
    }
}
