/*
 * Common base of all toolbar entries, holding a sort order that is fixed at construction and
 * inheriting change notification from its base.
 */
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class ToolBarItem : PropertyChangedBase
    {
        private int order;
        public int Order
        {
            get
            {
                return order;
            }
        }

        protected ToolBarItem(int order)
        {
            this.order = order;
        }
    }
}
