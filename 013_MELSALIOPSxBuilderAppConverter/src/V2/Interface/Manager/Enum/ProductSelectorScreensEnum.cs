/*
 * Names the eight screens of the product selector; as enum values they run from zero in the order
 * declared.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum
{
    public enum ProductSelectorScreensEnum
    {
        DEVICE_PAGE,
        OPTION_PAGE,
        ACCESSORY_PAGE,
        VALIDATION_PAGE,
        NOTIFICATION_PAGE,
        SETTINGS_PAGE,
        MESSAGE_PAGE,
        NEW_PROFILE_PAGE,
    }
}
