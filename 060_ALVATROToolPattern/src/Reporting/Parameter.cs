namespace ALVATRO.ToolPattern.Reporting
{
    /// <summary>
    /// Represents a set constant names to use as dictionary keys.
    /// </summary>
    public static class Parameter
    {
        /// <summary>
        /// Key under which XSL parameters are placed in the Render parameters dictionary.
        /// </summary>
        public const string XslParams = "XslParams";
    }
}
