namespace ALVATRO.ToolPattern.Presentation.Docking
{
    /// <summary>
    /// The default layout of a docked view (<see cref="IDockMetadata.DefaultLayout"/>); unset
    /// docking and floating properties leave the docking region's defaults.
    /// </summary>
    public class Layout : ILayout
    {
        public bool Trackable { get; set; }

        public string TrackKey { get; set; }

        public TrackOption TrackOption { get; set; }

        public DockingState State { get; set; }

        public IDockingProperties DockingProperties { get; set; }

        public IFloatingProperties FloatingProperties { get; set; }
    }
}
