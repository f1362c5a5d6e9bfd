/*
 * Lists the five kinds of configuration change that an impact event can report in its Type.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Enum
{
  public enum ConfigurationChangeTypeEnum
  {
    PLANT_CHANGE,
    CONTROL_NETWORK_CHANGE,
    CONTROL_UNIT_CHANGE,
    DEVICE_BUS_CHANGE,
    SOFTWARE_PROFILE_CHANGE,
  }
}
