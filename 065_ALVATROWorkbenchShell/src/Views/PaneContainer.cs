namespace ALVATRO.Workbench.Shell.Views
{
    using System.Collections.Generic;

    /// <summary>
    /// The panes presented in one place: the active one and those waiting behind it. Setting another active
    /// pane moves the former one to the front of the inactive list.
    /// </summary>
    public class PaneContainer
    {
        private readonly List<ToolView> inactivePanes = new List<ToolView>();
        private ToolView activePane;

        /// <summary>
        /// Gets or sets the pane shown.
        /// </summary>
        public ToolView ActivePane
        {
            get { return this.activePane; }
            set
            {
                if (ReferenceEquals(this.activePane, value))
                {
                    return;
                }

                if (this.activePane != null)
                {
                    this.inactivePanes.Remove(this.activePane);
                    this.inactivePanes.Insert(0, this.activePane);
                }
                if (value != null)
                {
                    this.inactivePanes.Remove(value);
                }
                this.activePane = value;
            }
        }

        /// <summary>
        /// Gets the panes not shown, the most recently active first.
        /// </summary>
        public IList<ToolView> InactivePanes
        {
            get { return this.inactivePanes; }
        }
    }
}
