namespace MELSALIO.Common.Interface.Event
{
    // This is public API driven (please don't modify that list just because of a private need):
    public enum EventType
    {
        /// <summary>
        /// Numbered in severity order, so Error is the default value.
        /// </summary>
        Error = 0,

        Warning = 1,

        Information = 2,

        Recommendation = 3,

        /// <summary>
        /// Values from Navigation on are requests and messages, not issues.
        /// </summary>
        Navigation = 4,

        Action = 5,

        Query = 6,

        Notification = 7
    }
}
