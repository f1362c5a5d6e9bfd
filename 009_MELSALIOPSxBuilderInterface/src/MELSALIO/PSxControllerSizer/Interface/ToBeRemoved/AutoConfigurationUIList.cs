/*
 * Lists the UI visibility modes; NO_UI_VISIBLE comes first, so it is 0 and the enum's default.
 */
namespace MELSALIO.PSxControllerSizer.Interface.ToBeRemoved
{
    public enum AutoConfigurationUIList
    {
        NO_UI_VISIBLE,
        SELECTION_UI_VISIBLE,
        EDITION_UI_VISIBLE
    }
}
