/*
 * Defines an enum of screen-flow triggers whose only value is OpenScreen.
 */
namespace MELSALIO.PSxBuilder.Utilities
{
    public enum ScreenFlowTriggerEnum
    {
        OpenScreen
    }
}
