/*
 * Base for toolbar buttons that open a menu. It stores a required shape resource and an optional
 * tooltip, and leaves the menu contents to subclasses through Items. It also tracks an enabled
 * flag that notifies listeners when it is set.
 */
using System.Windows.Automation;
using System.Collections.Generic;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    public abstract class ToolBarMenuButton : ToolBarItem
    {
        private readonly string shapeResource;
        private readonly ILocalizedData toolTip;
        /// <summary>
        /// Starts true, so a button stays enabled until a subclass sets IsEnabled to false.
        /// </summary>
        private bool enabled = true;
        public string ShapeResource
        {
            get
            {
                return shapeResource;
            }
        }

        /// <summary>
        /// Throws when the button was built without a tooltip and the subclass didn't override this
        /// getter.
        /// </summary>
        public virtual ILocalizedData ToolTip
        {
            get
            {
                if (toolTip != null)
                    return toolTip;
                throw ExceptionBuilder.NotOverridden("ToolTip");
            }
        }

        public abstract IEnumerable<ToolBarMenuButtonItem> Items { get; }

        public bool IsEnabled
        {
            get { return enabled; }
            // Raises a change notification on every assignment, even when the value stays the
            // same.
            protected set
            {
                enabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Always null here; a subclass overrides it to give an automation id.
        /// </summary>
        public virtual string AutomationId
        {
            get { return null; }
        }

        protected ToolBarMenuButton(string shapeResource, int order) : base(order)
        {
            Requires.NotNullOrEmpty(shapeResource, "shapeResource");
            this.shapeResource = shapeResource;
        }

        protected ToolBarMenuButton(ILocalizedData toolTip, string shapeResource, int order) : this(shapeResource, order)
        {
            Requires.NotNull(toolTip, "toolTip");
            this.toolTip = toolTip;
        }
    }
}
