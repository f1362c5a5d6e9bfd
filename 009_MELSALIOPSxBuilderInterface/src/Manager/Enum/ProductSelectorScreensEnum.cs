namespace MELSALIO.PSxBuilder.Interface.Manager.Enum
{
    /// <summary>
    /// Screen identifiers with explicit values 0 to 7. Keep the numbers stable if they are stored
    /// or compared as integers.
    /// </summary>
    public enum ProductSelectorScreensEnum
    {
        /// <summary>
        /// Device selection screen
        /// </summary>
        DEVICE_PAGE = 0,

        /// <summary>
        /// Option selection screen
        /// </summary>
        OPTION_PAGE = 1,

        /// <summary>
        /// Accessory selection screen
        /// </summary>
        ACCESSORY_PAGE = 2,

        /// <summary>
        /// Validation screen
        /// </summary>
        VALIDATION_PAGE = 3,

        /// <summary>
        /// Notification screen
        /// </summary>
        NOTIFICATION_PAGE = 4,

        /// <summary>
        /// Settings screen
        /// </summary>
        SETTINGS_PAGE = 5,

        /// <summary>
        /// Message screen displayed when stand alone mode is deactivated.
        /// </summary>
        MESSAGE_PAGE = 6,

        /// <summary>
        /// New profile screen
        /// </summary>
        NEW_PROFILE_PAGE = 7
    };
}
