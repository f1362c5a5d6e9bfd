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

        /// <summary>
        /// A request that modules do a step of their work, the step named by the family (EventFamilies.NEW,
        /// LOAD, SAVE, CONVERT, UPDATE, VALIDATE, DUPLICATE, ...) and raised under the requesting module's name.
        /// </summary>
        Action = 5,

        /// <summary>
        /// A question (EventFamilies.CURRENT_MODEL, ...) and its answer (EventFamilies.QUERY_FEEDBACK), the
        /// answer raised under the answering module's name.
        /// </summary>
        Query = 6,

        /// <summary>
        /// The announcement of done work (EventFamilies.MODEL_UPDATED, SAVE, VALIDATE, ...), raised under the
        /// name of the module whose model it is.
        /// </summary>
        Notification = 7
    }
}
