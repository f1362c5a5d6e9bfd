namespace ALVATRO.ToolPattern.Presentation.Docking
{
    /// <summary>
    ///   This Interface refers to the system for save, load and reset all views layouts.
    /// </summary>
    public interface ILayoutManager
    {
        /// <summary>
        /// Restore the last saved layout. 
        /// </summary>
        void Load();

        /// <summary>
        /// Save the current layout. 
        /// </summary>
        void Save();

        /// <summary>
        ///   Reset the layout to the default configuration
        /// </summary>
        void Reset();
    }
}
