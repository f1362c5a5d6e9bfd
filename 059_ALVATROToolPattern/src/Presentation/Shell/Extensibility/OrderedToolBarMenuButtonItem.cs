/*
 * Menu item that also carries a sort position through IOrderable. Each constructor forwards its
 * other arguments unchanged to the matching menu-item base constructor and then stores the order,
 * which nothing here changes afterwards. The base class keeps all rules about which arguments may
 * be null.
 */
using System.Windows.Input;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public class OrderedToolBarMenuButtonItem : ToolBarMenuButtonMenuItem, IOrderable
    {
        /// <summary>
        /// Set only in constructors and read through Order, so a container can sort items by it.
        /// </summary>
        private int order;
        public int Order
        {
            get
            {
                return order;
            }
        }

        /// <summary>
        /// Uses the parameterless base constructor, so header and tooltip stay unset; a subclass
        /// must override Header and ToolTip or those getters throw.
        /// </summary>
        protected OrderedToolBarMenuButtonItem(int order)
        {
            this.order = order;
        }

        protected OrderedToolBarMenuButtonItem(ILocalizedData header, ILocalizedData toolTip, int order)
            : base(header, toolTip)
        {
            this.order = order;
        }

        protected OrderedToolBarMenuButtonItem(ILocalizedData header, ILocalizedData toolTip, string inputGestureText, int order)
            : base(header, toolTip, inputGestureText)
        {
            this.order = order;
        }

        protected OrderedToolBarMenuButtonItem(ILocalizedData header, ILocalizedData toolTip, object icon, int order)
            : base(header, toolTip, icon)
        {
            this.order = order;
        }

        protected OrderedToolBarMenuButtonItem(ILocalizedData header, ILocalizedData toolTip, string inputGestureText, object icon, int order)
            : base(header, toolTip, inputGestureText, icon)
        {
            this.order = order;
        }

        /// <summary>
        /// The public overloads require a command. The protected ones without a command serve
        /// subclasses that supply their own by overriding Command, as the view menu item does.
        /// </summary>
        public OrderedToolBarMenuButtonItem(ICommand command, ILocalizedData header, ILocalizedData toolTip, int order)
            : base(command, header, toolTip)
        {
            this.order = order;
        }

        public OrderedToolBarMenuButtonItem(ICommand command, ILocalizedData header, ILocalizedData toolTip, string inputGestureText, int order)
            : base(command, header, toolTip, inputGestureText)
        {
            this.order = order;
        }

        public OrderedToolBarMenuButtonItem(ICommand command, ILocalizedData header, ILocalizedData toolTip, object icon, int order)
            : base(command, header, toolTip, icon)
        {
            this.order = order;
        }

        public OrderedToolBarMenuButtonItem(ICommand command, ILocalizedData header, ILocalizedData toolTip, string inputGestureText, object icon, int order)
            : base(command, header, toolTip, inputGestureText, icon)
        {
            this.order = order;
        }
    }
}
