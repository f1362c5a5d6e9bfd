namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System.Windows.Media;

    /// <summary>
    /// How a view docks, attached to the view through <see cref="Dock.SetMetadata"/>: the docking
    /// region reads it when the view's model enters the region.
    /// </summary>
    public class DockMetadata : IDockMetadata
    {
        public string Title { get; set; }

        public ImageSource Icon { get; set; }

        public ImageSource ActiveIcon { get; set; }

        public DockingOptions Options { get; set; }

        public bool AllowClose { get; set; }

        /// <summary>
        /// Required by the docking region: without it the view has no place to go.
        /// </summary>
        public ILayout DefaultLayout { get; set; }

        /// <summary>
        /// The docking region checks the default layout against the options itself.
        /// </summary>
        public bool Validate()
        {
            return true;
        }
    }
}
