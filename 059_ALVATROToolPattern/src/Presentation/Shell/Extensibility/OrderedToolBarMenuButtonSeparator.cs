/*
 * Menu separator with a fixed sort position, so it can be placed among ordered menu items through
 * IOrderable.
 */
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public class OrderedToolBarMenuButtonSeparator : ToolBarMenuButtonSeparator, IOrderable
    {
        private int order;

        public int Order
        {
            get
            {
                return order;
            }
        }

        public OrderedToolBarMenuButtonSeparator(int order)
        {
            this.order = order;
        }
    }
}
