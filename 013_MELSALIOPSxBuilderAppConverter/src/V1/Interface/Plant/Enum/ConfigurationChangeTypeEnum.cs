/*
 * Kinds of configuration change; values number from 0 upward in declared order.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum
{
    public enum ConfigurationChangeTypeEnum
    {
        PLANT_CHANGE,
        CONTROL_NETWORK_CHANGE,
        CONTROL_UNIT_CHANGE,
        DEVICE_BUS_CHANGE,
        SOFTWARE_PROFILE_CHANGE
    }
}
