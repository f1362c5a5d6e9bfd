using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager.Enum
{
    /// <summary>
    /// Identifies the name of the different sub view of the product selector control.
    /// </summary>
    public enum ProductSelectorScreensEnum
    {
        #region enums

        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid screen.
        /// </summary>
        DEVICE_PAGE = 1,
        OPTION_PAGE = 2,
        ACCESSORY_PAGE = 3,
        VALIDATION_PAGE = 4,
        NOTIFICATION_PAGE = 5,
        SETTINGS_PAGE = 6,
        MESSAGE_PAGE = 7,
        NEW_PROFILE_PAGE = 8

        #endregion
    }
}
