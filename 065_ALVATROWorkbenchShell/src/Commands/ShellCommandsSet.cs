namespace ALVATRO.Workbench.Shell.Commands
{
    using ALVATRO.ToolPattern.Presentation.Commands;

    /// <summary>
    /// Represents the standard commands set for shell/workbench
    /// </summary>
    public class ShellCommandsSet : GesturedCommandsSetBase
	{
        /// <summary>
        /// Gets the category name
        /// </summary>
        /// <value>
        /// The category name.
        /// </value>
        public override string Category
        {
            // Commands in this set are grouped under this category name.
            get { return "Workbench"; }
        }
	}
}
