namespace ALVATRO.ToolPattern.Presentation.Docking
{
    /// <summary>
    /// Where a view docked by default goes (<see cref="ILayout.DockingProperties"/>): the side of the
    /// docking region; a null path or tab order leaves the docking region's defaults.
    /// </summary>
    public class DockingProperties : IDockingProperties
    {
        public DockingPosition Position { get; set; }

        public DockingPath Path { get; set; }

        public int? TabOrder { get; set; }
    }
}
