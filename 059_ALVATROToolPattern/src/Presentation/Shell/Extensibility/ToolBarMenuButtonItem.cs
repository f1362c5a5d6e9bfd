/*
 * Common base for anything that can appear inside a toolbar button's menu, such as menu items and
 * separators.
 */
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class ToolBarMenuButtonItem : PropertyChangedBase
    {
        protected ToolBarMenuButtonItem()
        {
        }
    }
}
