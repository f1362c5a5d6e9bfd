using System.Windows;
using System.Windows.Media;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace JaldaVex.Utility.UndoRedo
{
    /// <summary>
    /// Menu button item that shows a fixed, non localized text as header and tool tip.
    /// </summary>
    public abstract class FixedTextMenuButtonItem : ToolBarMenuButtonMenuItem
    {
        private readonly ILocalizedData resource;

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>The header.</value>
        public override ILocalizedData Header
        {
            get { return this.resource; }
        }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <value>The tool tip.</value>
        public override ILocalizedData ToolTip
        {
            get { return this.resource; }
        }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public override object Icon
        {
            // No icon is shown, so menu entries display text only.
            get { return null; }
        }

        /// <summary>
        /// Application.Current is checked only to require a running WPF application; it is not
        /// stored.
        /// </summary>
        private FixedTextMenuButtonItem(string text, Application application)
        {
            Requires.NotNull(application, "application");
            // The same text object serves as both header and tool tip, so the two can never
            // differ.
            this.resource = new NonLocalizedData(text);
        }

        protected FixedTextMenuButtonItem(string text)
            : this(text, Application.Current)
        {
        }
    }
}
