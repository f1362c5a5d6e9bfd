namespace JaldaVex
{
    /// <summary>
    /// Constants of the JaldaVex presentation helpers.
    /// </summary>
    public static class JaldaVexConstants
    {
        /// <summary>
        /// Names of the properties whose changes are announced.
        /// </summary>
        public static class Property
        {
            public const string MaxItemsCount = "MaxItemsCount";
            public const string ZoomValue = "ZoomValue";
            public const string SliderValue = "SliderValue";
            public const string PredefinedValues = "PredefinedValues";
        }
    }
}
